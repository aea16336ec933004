using UnityEngine;

public class GoldDigMgr : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Time.fixedDeltaTime is set to 1 ms because the hook moves in FixedUpdate. GoldDigUIMgr
        // puts it back to 0.02 when time runs out, and OnDestroy when the scene is left before then.
        Time.fixedDeltaTime = 0.001f;

        Debug.Log("黄金矿工提示音");
        VoiceManager.Instance.PlayVoices("抓黄金");
    }

    private void OnDestroy()
    {
        Time.fixedDeltaTime = 0.02f;
    }
}
