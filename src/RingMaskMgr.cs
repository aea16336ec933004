/*
 * Shows the ring-engraving pattern choice. At start the role button's sprite is loaded from
 * 雕刻戒指图案/ plus a name chosen from GameData.CurRole. Clicking any child button sends SelectIcon
 * with the button's name, then hides this panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择图案的界面Mgr
/// </summary>
public class RingMaskMgr : MonoBehaviour
{
    [SerializeField]
    private Button _btnRole;

    [SerializeField]
    private Button _btnLove;

    [SerializeField]
    private Button _btnFlower;

    private string _roleName;

    private string _pathName;

    // Start is called before the first frame update
    void Start()
    {
        _roleName = GameData.Instance.CurRole;
        LoadBtnRoleSprite();

        Button[] btns = GetComponentsInChildren<Button>();
        for (int i = 0; i < btns.Length; i++)
        {
            EventTriggerListener.Get(btns[i].gameObject).onClick = OnBtnClick;
        }

        Debug.Log("雕刻戒指提示音");
        VoiceManager.Instance.PlayVoices("雕刻戒指");
    }

    private void OnBtnClick(GameObject go)
    {
        // Only btnRole adds the role name as a second message value; the other buttons send just
        // their name.
        if (go.name == "btnRole")
        {
            MessageCenter.DispatchMessage("SelectIcon", new MessageEntity(go.name, _roleName));
        }
        else
        {
            MessageCenter.DispatchMessage("SelectIcon", new MessageEntity(go.name));
        }
        this.gameObject.SetActive(false);

        Debug.Log("选择雕刻戒指的样式的按钮音效");
    }

    private void LoadBtnRoleSprite()
    {
        // An unmatched role leaves _pathName null, so the load path is only the folder name with
        // its trailing slash.
        switch (_roleName)
        {
            case "小狗":
                _pathName = "图案小狗";
                break;
            case "小兔":
                _pathName = "图案小兔";
                break;
            case "小鹿":
                _pathName = "图案小鹿";
                break;
            case "狸猫":
                _pathName = "图案狸猫";
                break;
            case "猴子":
                _pathName = "图案猴子";
                break;
            default:
                break;
        }

        _btnRole.image.sprite = Resources.Load<Sprite>("雕刻戒指图案/" + _pathName);
    }
}
