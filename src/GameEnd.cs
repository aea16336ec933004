/*
 * Plays a level's ending when a PLAY_GAMEOVER_ANIM message arrives. It calls UI_ShowAd, spawns the
 * prefab that matches GameData.CurLevel under this object and plays two voice clips through
 * VoiceManager. It then tints the spawned Game_Animations images and skip button with colours
 * picked at random from the inspector arrays.
 */
using UnityEngine;

public class GameEnd : MonoBehaviour {
	public Color[] colors;
	public Color[] BtnColors;
	public GameObject[] prefAnimations;
	public string[] Voices;

	private GameObject _obj;

	/// <summary>
	/// Subscribing in Awake and removing in OnDestroy keeps the static MessageCenter from holding a
	/// handler on a destroyed object.
	/// </summary>
	private void Awake()
	{
		MessageCenter.AddMsgListener("PLAY_GAMEOVER_ANIM", OnPlayGameOverAnim);
	}

	private void OnDestroy()
	{
		MessageCenter.RemoveMsgListener("PLAY_GAMEOVER_ANIM", OnPlayGameOverAnim);
	}


	private void OnPlayGameOverAnim(MessageEntity me)
	{
		Singleton<UI_ShowAd>.Instance.LoadNShow(false);
		switch (SingletonNormal<GameData>.Instance.CurLevel)
		{
			case "制作戒指":
				_obj = Instantiate(prefAnimations[0]);
				VoiceManager.Instance.PlayVoices(new string[] { "戒指1", "戒指2" });
				break;
			case "制作项链":
				_obj = Instantiate(prefAnimations[1]);
				VoiceManager.Instance.PlayVoices(new string[] { "黄金1", "黄金2" });
				break;
			case "制作头饰":
				_obj = Instantiate(prefAnimations[2]);
				VoiceManager.Instance.PlayVoices(new string[] { "钻石1", "钻石2" });
				break;
			case "制作手表":
				_obj = Instantiate(prefAnimations[3]);
				VoiceManager.Instance.PlayVoices(new string[] { "手表1", "手表2" });
				break;
			default:
				break;
		}
		_obj.transform.SetParent(transform, false);
		// Integer Random.Range excludes the upper bound, so i can be any index of colors; the
		// Length checks below keep an empty array from being indexed.
		int i = UnityEngine.Random.Range(0, colors.Length);
		int j = UnityEngine.Random.Range(0, BtnColors.Length);
		if (colors.Length != 0)
		{
			_obj.GetComponent<Game_Animations>().SetColor(colors[i]);
		}
		if (BtnColors.Length != 0)
		{
			_obj.GetComponent<Game_Animations>().SetBtnColor(BtnColors[j]);
		}
	}
}
