/*
 * Runs a one-stroke drawing puzzle on a grid. After a delay it places a role on the grid tagged
 * FirstStepGrid. Each frame it reads the mouse: a stroke may only start on that grid, and it grows
 * through grid cells whose child item lies close to the previous one. _selectedItems, _grids and
 * _lines act as parallel stacks, so dragging back one step pops the newest entry from each. On
 * release the stroke succeeds when it covers the gem count received through "GetLevelGemCount";
 * otherwise everything is undone. Success sends the gems away, walks the path, moves the role to
 * EndPoint and dispatches "FinishOne".
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DrawLineCtrl : MonoBehaviour
{
    /// <summary>
    /// _preLine is instantiated once per link between two items; _preRole is spawned once, in
    /// CreateRole.
    /// </summary>
    [SerializeField] private GameObject _preLine;
    [SerializeField] private GameObject _preRole;

    /// <summary>
    /// Index 0 is the item under the start grid, so the gems on the path are Count - 1. _grids
    /// holds the cell of each entry at the same index. _lines always has one entry fewer, because a
    /// line is only made when the path is extended.
    /// </summary>
    private List<GameObject> _selectedItems = new List<GameObject>();
    private List<GameObject> _lines = new List<GameObject>();
    private List<GameObject> _grids = new List<GameObject>();

    private GameObject _curRole;
    private GameObject _prevItem;
    /// <summary>
    /// Filled by OnGetLevelGemCount. Until that message arrives it stays 0, so releasing with just
    /// the start item selected already counts as success.
    /// </summary>
    private int _levelGemCount;
    public LayerMask GridMask;
    /// <summary>
    /// Set only by FinishOneLevel and never cleared here, so input stops for good once a level is
    /// solved.
    /// </summary>
    private bool _isFinish;

    private ParticleSystem _selectAllPs;
    private ParticleSystem _rolePs;

    public bool IsFinalLevel;


    /// <summary>
    /// Registering in Awake puts the listener in place before any Start in the scene runs,
    /// including the one that dispatches the gem count.
    /// </summary>
    private void Awake()
    {
        MessageCenter.AddMsgListener("GetLevelGemCount", OnGetLevelGemCount);
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("GetLevelGemCount", OnGetLevelGemCount);
    }

    void Start()
    {
        CreateRole();
        _selectAllPs = GameObject.Find("Ps_SelectAll2").GetComponent<ParticleSystem>();
    }

    private void CreateRole()
    {
        // The role appears at StartPoint and is parented to the FirstStepGrid cell. Tweening its
        // local position to zero slides it into that cell over 1.5 s, and its particles play for
        // the same 1.5 s.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1.5f, () =>
        {
            _curRole = Instantiate(_preRole);
            _curRole.transform.position = GameObject.Find("StartPoint").transform.position;
            _curRole.transform.SetParent(GameObject.FindGameObjectWithTag("FirstStepGrid").transform);
            _curRole.transform.DOLocalMove(Vector3.zero, 1.5f);
            _rolePs = _curRole.GetComponentInChildren<ParticleSystem>();
            _rolePs.Play();
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1.5f, () => { _rolePs.Stop(); });
        });
    }

    private void OnGetLevelGemCount(MessageEntity msgEntity)
    {
        // Value[0] carries the number of gem grids that DrawLineMgr filled, boxed as an int.
        _levelGemCount = (int) msgEntity.Value[0];
    }

    void Update()
    {
        if (_isFinish) return;
        // Clicks on UI are ignored. The early return also skips the release check for that frame.
        if (CheckClickUIObj.CheckIsClickUIObj()) return;
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            // A stroke starts only on a GridMask collider that has a child and whose tag contains
            // FirstStepGrid. Any other press leaves _prevItem null, so dragging does nothing.
            Collider2D hit = Physics2D.OverlapPoint(point, GridMask);
            if (hit == null) return;
            if (hit.transform.childCount <= 0) return;
            if (!hit.tag.Contains("FirstStepGrid")) return;
            hit.gameObject.GetComponent<GridCtrl>().SetGridColor();
            _grids.Add(hit.gameObject);
            // Child 0 of the cell is treated as its item; the cell itself goes to _grids.
            var targetItem = hit.transform.GetChild(0).gameObject;
            _prevItem = targetItem;
            _selectedItems.Add(targetItem);
            targetItem.GetComponent<DrawLineItemCtrl>().UpAndDown();
            Debug.Log("点中符合的Item");
        }

        if (Input.GetMouseButton(0))
        {
            // GetMouseButton is also true on the press frame, but then the hit item equals
            // _prevItem, so nothing changes.
            Collider2D hit = Physics2D.OverlapPoint(point, GridMask);
            if (hit == null) return;
            if (hit.transform.childCount <= 0) return;
            if (_prevItem == null) return;
            var tempItem = hit.transform.GetChild(0).gameObject;

            if (_prevItem != tempItem)
            {
                Debug.Log("第一步");
                // Moves only count between neighbours, as tested by CheckDistance.
                if (CheckDistance(tempItem, _prevItem))
                {
                    if (_selectedItems.Contains(tempItem))
                    {
                        if (_selectedItems.Count > 1)
                        {
                            // Backtracking works only onto the item just before the head. Example:
                            // with path A, B, C, dragging onto B pops C, the B–C line and C's cell
                            // colour. Dragging onto A does nothing.
                            if (_selectedItems[_selectedItems.Count - 2] == tempItem)
                            {
                                Destroy(_lines[_lines.Count - 1]);
                                _lines.Remove(_lines[_lines.Count - 1]);
                                var item = _selectedItems[_selectedItems.Count - 1];
                                item.GetComponent<DrawLineItemCtrl>().PauseMove();
                                item.GetComponentInChildren<ParticleSystem>().Stop();
                                _selectedItems.Remove(item);
                                _prevItem = tempItem;
                                _grids[_grids.Count - 1].GetComponent<GridCtrl>().ResetGridColor();
                                _grids.Remove(_grids[_grids.Count - 1]);
                                Debug.Log("往回拖");
                                // Any backtrack stops the all-selected effect, even though the
                                // next extension can restart it.
                                _selectAllPs.Stop();
                            }
                        }
                    }
                    else
                    {
                        if (_selectedItems.Contains(tempItem)) return;
                        // The line joins the previous head to the new item before the head
                        // advances.
                        CreateLine(tempItem, _prevItem);
                        _prevItem = tempItem;
                        _prevItem.GetComponent<DrawLineItemCtrl>().UpAndDown();
                        _prevItem.GetComponentInChildren<ParticleSystem>().Play();
                        _selectedItems.Add(_prevItem);
                        hit.gameObject.GetComponent<GridCtrl>().SetGridColor();
                        _grids.Add(hit.gameObject);
                        Debug.Log("拖拽到新物体上");
                        // Count - 1 leaves out the start item. With 5 gems, Count reaches 6 after
                        // the fifth gem, 6 - 1 >= 5 holds, and the effect plays.
                        if (_selectedItems.Count - 1 >= _levelGemCount) _selectAllPs.Play();
                        Debug.Log("一笔划线拖到新物体上的音效");
                        Singleton<AudioManager>.Instance.PlayEffect("放置3");
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // This is the same threshold as the effect. Releasing with nothing selected gives -1
            // >= count, which fails, so the reset branch and its sound run.
            if (_selectedItems.Count - 1 >= _levelGemCount)
            {
                if (Singleton<Finger_Tips>.Instance != null) Singleton<Finger_Tips>.Instance.CloseFinger();
                Debug.Log("已选择全部宝石，一笔画成功");
                FinishOneLevel();
            }
            else
            {
                ResetAll();
                Debug.Log("连线中途松手音效");
                Singleton<AudioManager>.Instance.PlayEffect("打散");
            }

            _selectAllPs.Stop();
        }
    }

    /// <summary>
    /// Lines are destroyed but the list is not cleared. Both coroutines start in the same frame and
    /// run side by side.
    /// </summary>
    private void FinishOneLevel()
    {
        _isFinish = true;
        for (int i = 0; i < _lines.Count; i++)
        {
            Destroy(_lines[i]);
        }

        StartCoroutine(GemMoveToBox());
        StartCoroutine(PlayerMove());
    }

    /// <summary>
    /// Starts at 1 to skip the start item. Each gem begins a 0.2 s tween toward GemPoint and is
    /// destroyed 0.15 s later, and then the next gem starts.
    /// </summary>
    IEnumerator GemMoveToBox()
    {
        for (int i = 1; i < _selectedItems.Count; i++)
        {
            _selectedItems[i].transform.DOMove(GameObject.FindGameObjectWithTag("GemPoint").transform.position, 0.2f);
            yield return new WaitForSeconds(0.15f);
            Destroy(_selectedItems[i]);
        }
    }

    /// <summary>
    /// Uses the same 0.15 s step as GemMoveToBox and tweens item 0 toward each path position in
    /// turn. It then sends the role to EndPoint over 1.5 s.
    /// </summary>
    IEnumerator PlayerMove()
    {
        Debug.Log("完成连线，大宝移动音效");
        Singleton<AudioManager>.Instance.PlayEffect("移动");
        for (int i = 1; i < _selectedItems.Count; i++)
        {
            _selectedItems[0].transform.DOMove(_selectedItems[i].transform.position, 0.2f);
            _rolePs.Play();
            yield return new WaitForSeconds(0.15f);
        }

        _curRole.transform.DOMove(GameObject.Find("EndPoint").transform.position, 1.5f).onComplete =
            OnRoleMoveToEndPoint;
    }

    /// <summary>
    /// "FinishOne" goes out at once, without waiting for the pan. On the final level there is no
    /// pan, so OnAllMoveComplete never runs and this object stays.
    /// </summary>
    void OnRoleMoveToEndPoint()
    {
        if (!IsFinalLevel)
        {
            // The camera pans to 23.4 units right of this controller's x in 1 s.
            Camera.main.transform.DOMoveX(transform.position.x + 23.4f, 1f).onComplete = OnAllMoveComplete;
        }

        MessageCenter.DispatchMessage("FinishOne");
    }

    void OnAllMoveComplete()
    {
        _grids.Clear();
        _selectedItems.Clear();
        Destroy(gameObject);
    }

    /// <summary>
    /// Undoes the stroke: lines, cell colours and item bobbing. Index 0 keeps its particle system
    /// running because only the later items are stopped. With _prevItem null, dragging is ignored
    /// until a new press on the start grid.
    /// </summary>
    private void ResetAll()
    {
        _prevItem = null;
        for (int i = 0; i < _lines.Count; i++)
        {
            Destroy(_lines[i]);
        }

        for (int i = 0; i < _grids.Count; i++)
        {
            _grids[i].GetComponent<GridCtrl>().ResetGridColor();
        }

        for (int i = 0; i < _selectedItems.Count; i++)
        {
            _selectedItems[i].GetComponent<DrawLineItemCtrl>().PauseMove();
            if (i != 0) _selectedItems[i].GetComponentInChildren<ParticleSystem>().Stop();
        }

        _lines.Clear();
        _grids.Clear();
        _selectedItems.Clear();
    }

    /// <summary>
    /// Accepts a neighbour inside either of two axis-aligned boxes. Example: dx 2.0, dy 0 passes
    /// the wide box, and dx 1.2, dy 2.5 passes the tall box. dx 2.0, dy 2.0 fails both, because the
    /// wide box needs dy &lt;= 1.5 and the tall box needs dx &lt;= 1.5.
    /// </summary>
    private bool CheckDistance(GameObject tempItem, GameObject prevItem)
    {
        Vector2 tempPoint = tempItem.transform.position;
        Vector2 prevPoint = prevItem.transform.position;
        bool inWideBox = Mathf.Abs(tempPoint.x - prevPoint.x) <= 2.2f && Mathf.Abs(tempPoint.y - prevPoint.y) <= 1.5f;
        bool inTallBox = Mathf.Abs(tempPoint.x - prevPoint.x) <= 1.5f && Mathf.Abs(tempPoint.y - prevPoint.y) <= 2.7f;
        return inWideBox || inTallBox;
    }

    /// <summary>
    /// The line sits at the midpoint of the two items and takes the prefab's own scale, so only its
    /// position and angle change.
    /// </summary>
    private void CreateLine(GameObject tempItem, GameObject prevItem)
    {
        //求中点
        float centerX = (tempItem.transform.position.x + prevItem.transform.position.x) / 2;
        float centerY = (tempItem.transform.position.y + prevItem.transform.position.y) / 2;
        Vector2 centerPos = new Vector2(centerX, centerY);
        GameObject tempLine = Instantiate(_preLine);
        tempLine.transform.rotation = Quaternion.Euler(0, 0, GetZRotation(tempItem, prevItem));
        tempLine.transform.position = centerPos;
        _lines.Add(tempLine);
    }

    /// <summary>
    /// Only the diagonal case depends on direction. A neighbour 1.5 right and 1.5 up gives
    /// Atan2(1.5, 1.5) = 45°.
    /// </summary>
    private float GetZRotation(GameObject tempItem, GameObject prevItem)
    {
        Vector2 tempPoint = tempItem.transform.position;
        Vector2 prevPoint = prevItem.transform.position;

        // Under 1 unit apart in x counts as a vertical link (90°); under 1 apart in y counts as a
        // horizontal one (0°). A diagonal link takes the angle between the two items.
        if (Mathf.Abs(tempPoint.x - prevPoint.x) < 1)
        {
            return 90;
        }
        else if (Mathf.Abs(tempPoint.y - prevPoint.y) < 1)
        {
            return 0;
        }
        else return Mathf.Atan2(tempPoint.y - prevPoint.y, tempPoint.x - prevPoint.x) * Mathf.Rad2Deg;
    }
}
