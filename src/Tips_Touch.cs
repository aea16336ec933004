/*
 * Shows hint graphics for touch input from one object. One finger object and one animated arrow
 * are moved and rotated to show a single hint. Extra click hints can also be created as named
 * child objects, each holding a copy of the arrow. These copies are tracked in a list so they can
 * be removed one by one by name or all at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class Tips_Touch : Singleton<Tips_Touch>
{
    /// <summary>
    /// ShowFinger activates this object, and Close deactivates it.
    /// </summary>
    public GameObject objFinger;
    /// <summary>
    /// The shared arrow. Show and ShowClick move and play it directly, and the ShowClicksOnPos
    /// overloads copy it.
    /// </summary>
    public Animation animationTip;
    public Sprite spArrow;
    public Sprite spRotateArrow;
    /// <summary>
    /// Holds the parent objects created by the ShowClicksOnPos overloads so that CloseAllClickTips
    /// can destroy them.
    /// </summary>
    List<GameObject> _tipList = new List<GameObject>();
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The whole hint object is moved one unit right and one unit down from the given point, so the
    /// finger appears offset from the target. For example, pos (2,3) places it at (3,2). Only the
    /// finger's own rotation uses angle.
    /// </summary>
    public void ShowFinger(Vector2 pos,float angle=0)
    {
        objFinger.SetActive(true);
        transform.position = pos+new Vector2(1f,-1f);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        objFinger.transform.rotation = Quaternion.Euler(new Vector3( 0, 0, angle));
    }

    /// <summary>
    /// The shared arrow is reset to local zero, default rotation and the plain arrow sprite before
    /// the switch. Each direction therefore starts from the same state, whatever hint was shown
    /// before.
    /// </summary>
    public void Show(Vector2 pos, MoveType type)
    {
        animationTip.gameObject.SetActive(true);
        transform.position = pos;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.localPosition = Vector3.zero;
        animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        // Directions come from rotating the whole hint object around z: 0 gives down, 90 gives
        // right, -90 gives left and 180 gives up. The diagonals use ±45.
        switch (type)
        {
            case MoveType.left:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
                break;
            case MoveType.right:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                break;
            case MoveType.up:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
                break;
            case MoveType.down:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case MoveType.rotateLeft:
                animationTip.Play("提示旋转");
                animationTip.transform.GetComponent<SpriteRenderer>().sprite = spRotateArrow;
                // A rotation of 180 around Y mirrors the rotating arrow, which turns the
                // right-turn hint into the left-turn one. No separate sprite is needed.
                transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                break;
            case MoveType.rotateRight:
                animationTip.Play("提示旋转");
                animationTip.transform.GetComponent<SpriteRenderer>().sprite = spRotateArrow;
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                break;
            case MoveType.press:
                // ShowClick resets the same transform state again and plays the click animation in
                // place of a movement clip.
                ShowClick(pos);
                break;
            case MoveType.LeftUpToRightDown:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
                break;
            case MoveType.RightUpToLeftDown:
                animationTip.Play("提示移动");
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, -45));
                break;
            default:
                break;
        }
    }

    public void ShowClick(Vector2 pos)
    {
        animationTip.gameObject.SetActive(true);
        transform.position = pos;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.localPosition = Vector3.zero;
        animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        animationTip.Play("提示点击");

    }

    /// <summary>
    /// Sets only the shared arrow's colour. Copies made later by the overload without a colour
    /// argument take on whatever colour the arrow has when they are created.
    /// </summary>
    public void SetColor(Color color)
    {
        animationTip.transform.GetComponent<SpriteRenderer>().color = color;
    }

    public void ShowClicksOnPos(Vector2[] posArr, Color color)
    {
        for (int i = 0; i < posArr.Length; i++)
        {
            // Each position gets its own parent, named by its index, so CloseOneTip can find a
            // hint with names such as "Tip0" or "Tip1".
            GameObject parent = new GameObject("Tip" + i);
            parent.transform.SetParent(transform);
            // The parent is placed one unit above the given position, so the click arrow sits over
            // the target rather than on it.
            parent.transform.position = posArr[i] + Vector2.up;
            // The copy is created under the parent and its local position is set to zero, so the
            // parent's position alone decides where the hint appears.
            GameObject tip = Instantiate(animationTip.gameObject, parent.transform);
            tip.transform.localPosition = Vector3.zero;
            tip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
            tip.transform.GetComponent<SpriteRenderer>().color = color;
            tip.SetActive(true);
            tip.GetComponent<Animation>().Play("提示点击");
            _tipList.Add(parent);
        }
    }

    /// <summary>
    /// Works like the array overload for a single hint, but the caller supplies both the offset and
    /// the child name used later by CloseOneTip.
    /// </summary>
    public void ShowClicksOnPos(Vector2 pos,Vector2 offset, Color color,string name)
    {
        GameObject parent = new GameObject(name);
        parent.transform.SetParent(transform);
        parent.transform.position = pos + offset;
        GameObject tip = Instantiate(animationTip.gameObject, parent.transform);
        tip.transform.localPosition = Vector3.zero;
        tip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        tip.transform.GetComponent<SpriteRenderer>().color = color;
        tip.SetActive(true);
        tip.GetComponent<Animation>().Play("提示点击");
        _tipList.Add(parent);
    }

    /// <summary>
    /// The copy keeps the arrow's current colour, because this overload never sets a colour.
    /// </summary>
    public void ShowClicksOnPos(Vector2 pos, Vector2 offset,string name)
    {
        GameObject parent = new GameObject(name);
        parent.transform.SetParent(transform);
        parent.transform.position = pos + offset;
        GameObject tip = Instantiate(animationTip.gameObject, parent.transform);
        tip.transform.localPosition = Vector3.zero;
        tip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
        tip.SetActive(true);
        tip.GetComponent<Animation>().Play("提示点击");
        _tipList.Add(parent);
    }


    /// <summary>
    /// Transform.Find with a plain name searches only direct children, which is where the
    /// ShowClicksOnPos overloads put their parents. Any name that is not found is ignored.
    /// </summary>
    public void CloseOneTip(string name)
    {
        Transform tipTransform = transform.Find(name);
        if (tipTransform != null)
        {
            Destroy(tipTransform.gameObject);
        }
    }

    /// <summary>
    /// Destroys every parent recorded in _tipList and then clears the list, so a later
    /// ShowClicksOnPos starts with an empty list.
    /// </summary>
    public void CloseAllClickTips()
    {
        if (_tipList != null)
        {
            if (_tipList.Count > 0)
            {
                for (int i = 0; i < _tipList.Count; i++)
                {
                    Destroy(_tipList[i]);
                }
            }
            _tipList.Clear();
        }
    }

    /// <summary>
    /// Hides the finger and the shared arrow but leaves the click hints created by ShowClicksOnPos;
    /// CloseAllClickTips removes those.
    /// </summary>
    public void Close()
    {
        objFinger.SetActive(false);
        animationTip.gameObject.SetActive(false);
    }


}
