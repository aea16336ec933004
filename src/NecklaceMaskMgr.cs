/*
 * Shows the necklace-style choice. Clicking any child button sends SelectNecklace with the
 * button's name, stores that name in GameData.Necklace and hides this panel. The button names must
 * therefore match the keys NecklaceMakeCtrl checks.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 项链样式按钮管理
/// </summary>
public class NecklaceMaskMgr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button[] btns = GetComponentsInChildren<Button>();
        for (int i = 0; i < btns.Length; i++)
        {
            EventTriggerListener.Get(btns[i].gameObject).onClick = OnBtnsClick;
        }

        Debug.Log("制作项链提示音");
        VoiceManager.Instance.PlayVoices("制作项链");
    }

    private void OnBtnsClick(GameObject go)
    {
        MessageCenter.DispatchMessage("SelectNecklace", new MessageEntity(go.name));

        GameData.Instance.Necklace = go.name;
        this.gameObject.SetActive(false);

        Debug.Log("选择项链样式按钮音效");
    }
}
