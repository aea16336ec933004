/*
 * Wires the about-us screen buttons. One opens a web page, a close button hides the scroll view,
 * and an optional agreement button shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAboutUsMgr : MonoBehaviour
{
    private Button _btnAboutUs;
    private Button _btnXieYi;
    [SerializeField]
    private Button _btnClose;
    [SerializeField]
    private GameObject _goScroll;

    public bool IsShowXieYi;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find searches by object name and only returns active objects, so this button
        // must be active when Start runs.
        _btnAboutUs = GameObject.Find("关于我们").GetComponent<Button>();
        _btnAboutUs.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            Application.OpenURL("http://studio.example/");
        });

        _btnClose.onClick.AddListener(() =>
        {
            Singleton<AudioManager>.Instance.PlayEffect("按钮");
            _goScroll.SetActive(false);
        });

        // The agreement button is looked up and wired only when IsShowXieYi is set; otherwise
        // _btnXieYi stays null.
        if (IsShowXieYi)
        {
            _btnXieYi = GameObject.Find("隐私协议").GetComponent<Button>();
            _btnXieYi.onClick.AddListener(() =>
            {
                Singleton<AudioManager>.Instance.PlayEffect("按钮");
                _goScroll.SetActive(true);
            });
        }
    }
}
