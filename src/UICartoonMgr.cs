/*
 * Plays the opening cartoon. It styles the skip button with a localised sprite and a random tint,
 * plays the "Step" armature animation once and starts a sequence of intro voices. Both a skip
 * click and the end of the animation hide the cartoon, show the three canvases and broadcast
 * "ShowMoreGameItem".
 */
using UnityEngine.UI;
using DragonBones;
using UnityEngine;

public class UICartoonMgr : MonoBehaviour
{
    [SerializeField] private GameObject _tgCanvas;
    [SerializeField] private GameObject _xyCanvas;
    [SerializeField] private GameObject _startCanvas;
    [SerializeField] private UnityEngine.UI.Button _btnSkip;
    [SerializeField] private Color[] _colors;


    private UnityArmatureComponent _bone;

    private void Start()
    {
        // Random.Range with integers excludes the upper bound, so every entry of _colors can be
        // chosen.
        int i = UnityEngine.Random.Range(0, _colors.Length);
        _btnSkip.gameObject.GetComponent<Image>().sprite = LanguageLocalization.GetSprite("跳过");
        _btnSkip.gameObject.GetComponent<Image>().color = _colors[i];
        _btnSkip.onClick.AddListener(OnBtnSkipClick);
        // The armature is looked up among this object's children, so the cartoon has to contain
        // exactly the armature it plays.
        _bone = GetComponentInChildren<UnityArmatureComponent>();
        _bone.animation.Play("Step",1);
        // With a play count of 1 the animation completes once, so OnAnimComplete is expected to
        // run a single time at the end of the cartoon.
        _bone.AddDBEventListener(EventObject.COMPLETE, OnAnimComplete);
        //播放动画音效
        VoiceManager.Instance.PlayVoices(new string[] { "入口_大家好", "入口1", "入口2", "入口3" });
    }

    private void OnBtnSkipClick()
    {
        // The voice sequence is stopped first, otherwise the remaining intro voices would keep
        // playing over the next screen.
        VoiceManager.Instance.StopDelayCallVoices();
        _btnSkip.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        _tgCanvas.SetActive(true);
        _xyCanvas.SetActive(true);
        _startCanvas.SetActive(true);
        MessageCenter.DispatchMessage("ShowMoreGameItem", null);
    }

    private void OnAnimComplete(string type, EventObject eventObject)
    {
        _btnSkip.gameObject.SetActive(false);
        // The animation end does the same work as the skip button but leaves the voice sequence
        // running, so any voices still queued go on playing.
        this.gameObject.SetActive(false);
        _tgCanvas.SetActive(true);
        _xyCanvas.SetActive(true);
        _startCanvas.SetActive(true);
        MessageCenter.DispatchMessage("ShowMoreGameItem", null);
    }
}
