/*
 * Runs a two-part ending sequence. The localized title fades and shakes in, the left armature then
 * plays, its completion starts the right armature, and the right one's completion sets a flag.
 * Update waits for that flag and for VoiceManager to report its effect finished, then loads the
 * next scene and destroys this object. The skip button takes the same exit at once.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_Animations : MonoBehaviour {
	public Animation animationLeft;
	public Animation animationRight;
	public Image[] imgs;

	[SerializeField]
	Button _btnSkip;
	[SerializeField]
	Text _txtTitle;
	public string Title;

	private UnityArmatureComponent _leftBone, _rightBone;
	private bool _isAnimFinish;

	private void Start()
	{
		_btnSkip.onClick.AddListener(OnBtnSkipClick);
		_leftBone = animationLeft.gameObject.GetComponent<UnityArmatureComponent>();
		_rightBone = animationRight.gameObject.GetComponent<UnityArmatureComponent>();
		_txtTitle.gameObject.SetActive(true);
		_txtTitle.text = LanguageLocalization.GetLanguage(Title);
		_txtTitle.DOFade(1, 0.5f);
		_txtTitle.transform.DOShakeScale(0.8f, 1, 10, 90, true).onComplete = OnDoTextComplete;
		
		_leftBone.AddDBEventListener(EventObject.COMPLETE, OnLeftBoneAnimComplete);
		_rightBone.AddDBEventListener(EventObject.COMPLETE, OnRightBoneAnimComplete);
		_isAnimFinish = false;
	}

	private void OnDoTextComplete()
	{
		animationLeft.gameObject.SetActive(true);
		animationLeft.Play();
		// Armatures name their first animation differently, so the left one tries Step and then
		// Step1; a playTimes of 1 makes COMPLETE fire once.
		if (_leftBone.animation.animationNames.Contains("Step"))
			_leftBone.animation.Play("Step", 1);
		else if (_leftBone.animation.animationNames.Contains("Step1"))
			_leftBone.animation.Play("Step1", 1);
	}

	private void Update()
	{
		if(_isAnimFinish && VoiceManager.Instance.IsFinishEffect)
		{
			LoadToMiniGame();
			// Clearing IsFinishEffect stops the next Update from loading the scene again during
			// the one-second destroy delay.
			VoiceManager.Instance.IsFinishEffect = false;
			Destroy(this.gameObject, 1);
		}
	}

	private void OnLeftBoneAnimComplete(string type, EventObject eventObject)
	{
		animationRight.gameObject.SetActive(true);
		animationRight.Play();
		// A playTimes of -1 replays Step using the play count stored in the animation data.
		_leftBone.animation.Play("Step", -1);
		if (_rightBone.animation.animationNames.Contains("Step"))
			_rightBone.animation.Play("Step", 1);
		else if (_rightBone.animation.animationNames.Contains("newAnimation"))
			_rightBone.animation.Play("newAnimation", 1);
	}

	private void OnRightBoneAnimComplete(string type, EventObject eventObject)
	{
		_isAnimFinish = true;
		_rightBone.animation.Play("Step", -1);
	}

	private void OnBtnSkipClick()
	{
		LoadToMiniGame();
		VoiceManager.Instance.StopDelayCallVoices();
		Destroy(this.gameObject, 1);
	}

	private void LoadToMiniGame()
	{
		// A stored PlayTimes of 0, which is also the default when the key is absent, sends the
		// first finished game to HighRisers and records 1; later runs load the other scene.
		if (PlayerPrefs.GetInt("PlayTimes") == 0)
		{
			SingletonNormal<SceneMgr>.Instance.LoadNextScene("HighRisers");
			PlayerPrefs.SetInt("PlayTimes", 1);
		}
		else
		{
			SingletonNormal<SceneMgr>.Instance.LoadNextScene("关卡选择");
		}
	}

	public void SetColor(Color color)
	{
		foreach (var img in imgs)
			img.color = color;
	}

	public void SetBtnColor(Color color)
	{
		_btnSkip.gameObject.GetComponent<Image>().sprite = LanguageLocalization.GetSprite("跳过");
		_btnSkip.gameObject.GetComponent<Image>().color = color;
	}
}
