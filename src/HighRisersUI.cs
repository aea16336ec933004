/*
 * Wires the level buttons so that a click plays the click sound, hides the level-select panel and
 * passes that button's array position to HighRisersManager.Instance.NextLevel. The public setters
 * show the next-level or failure panel, or write a height in whole metres.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighRisersUI : MonoBehaviour
{
    [SerializeField] private Button[] _levelbtns;//关卡按钮
    [SerializeField] private GameObject _levelUI;//选关界面
    [SerializeField] private Text _highText;//高度
    [SerializeField] private GameObject _nextUI;//下一关界面
    [SerializeField] private GameObject _returnUI;//失败界面

    void Start()
    {
        for (int i = 0; i < _levelbtns.Length; i++)
        {
            // Copied on each pass so that each listener keeps its own value instead of the loop
            // variable's final value.
            int index = i;
            _levelbtns[i].onClick.AddListener(() => OnLevel(index));
        }
    }

    private void OnLevel(int index)
    {
        Singleton<AudioManager>.Instance.PlayEffect("点击");
        _levelUI.SetActive(false);
        HighRisersManager.Instance.NextLevel(index);
    }

    public void SetReturnUI()
    {
        _returnUI.SetActive(true);
    }

    public void SetHighTextUI(float high)
    {
        // The cast truncates toward zero, so a height of 12.9 shows as "12m".
        _highText.text = (int)high + "m";
    }

    public void SetNextUI()
    {
        _nextUI.SetActive(true);
    }
}
