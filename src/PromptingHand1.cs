using DragonBones;
using UnityEngine;

/// <summary>
/// HighRisers' hint hand: the armature shows when a level starts and hides when it completes.
/// </summary>
public class PromptingHand1 : MonoBehaviour
{
    public static PromptingHand1 Instance;
    [SerializeField] private UnityArmatureComponent _handDB;//提示手动画

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _handDB.AddDBEventListener(EventObject.COMPLETE, OnHandFinish);
    }

    public void OnTipsPlay()
    {
        _handDB.gameObject.SetActive(true);
        _handDB.animation.Play("Tips", 2);
    }

    private void OnHandFinish(string type, EventObject eventObject)
    {
        _handDB.gameObject.SetActive(false);
    }
}
