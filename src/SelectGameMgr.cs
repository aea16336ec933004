/*
 * Runs the level-selection screen. It spawns a random role under the role point and plays its wave
 * animation once. When the wave finishes, it shows the display and flickers the level icons every
 * 0.2 s for 3 s. It then waits 2 s and loads the scene for whichever level was picked last. The
 * chosen role's prefab name is stored in GameData.CurRole.
 */
using DragonBones;
using UnityEngine;

public class SelectGameMgr : MonoBehaviour
{
    [SerializeField] private GameObject[] _levels;
    [SerializeField] private GameObject[] _roles;
    [SerializeField] private GameObject _rolePoint;
    [SerializeField] private GameObject _goDisplay;

    /// <summary>
    /// Set by RandomLevel on every flicker tick, so only the last tick before CancelInvoke decides
    /// which scene loads.
    /// </summary>
    private int _curLevel;
    private UnityEngine.GameObject _curRole;
    private UnityArmatureComponent _roleBone;

    void Start()
    {
        RandomRole();
    }

    /// <summary>
    /// 开始随机关卡
    /// </summary>
    void StartRandomLevel()
    {
        //随机出战

            InvokeRepeating("RandomLevel", 0, 0.2f);
            // RandomLevel runs through InvokeRepeating, once straight away and then every 0.2 s,
            // until this 3 s callback cancels it.
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(3f, () =>
            {
                // Cancelling freezes the level shown at that moment, and its index is already
                // stored in _curLevel.
                CancelInvoke("RandomLevel");
                //进入场景
                SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () =>
                   {
                       // The 2 s gap leaves the chosen level on screen before the scene changes.
                       LoadLevelScene();
                   });
            });

    }

    /// <summary>
    /// 随机创建主角
    /// </summary>
    void RandomRole()
    {
        // Random.Range with integer arguments excludes the upper bound, so every index of _roles
        // can be picked and none goes past the end.
        int i = Random.Range(0, _roles.Length);
        _curRole = Instantiate(_roles[i]);
        _curRole.transform.SetParent(_rolePoint.transform);
        _roleBone = _curRole.GetComponent<UnityArmatureComponent>();
        // COMPLETE fires for every armature animation that completes, including the "Order"
        // animation started later. The handler therefore checks the animation name.
        _roleBone.AddDBEventListener(EventObject.COMPLETE, OnRoleBoneAnimFinish);
        _roleBone.animation.Play("Wave",1);
        SingletonNormal<GameData>.Instance.CurRole = _roles[i].name;
    }

    /// <summary>
    /// 角色骨骼动画播放完毕回调
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eo"></param>
    private void OnRoleBoneAnimFinish(string type, EventObject eo)
    {
        // Only the end of "Wave" starts the level roll. Without this check, another completed
        // animation could start a second roll while the first is still running.
        if (eo.animationState.name == "Wave")
        {
            _goDisplay.SetActive(true);
            _roleBone.animation.Play("Order", -1);
            StartRandomLevel();
        }
        
    }

    /// <summary>
    /// 随机关卡
    /// </summary>
    void RandomLevel()
    {
        // The icon at the picked index is shown and all the others are hidden, so exactly one
        // level icon is visible after each tick.
        int i = Random.Range(0, _levels.Length);
        for (int j = 0; j < _levels.Length; j++)
        {
            if (j == i)
            {
                _levels[j].SetActive(true);
                _curLevel = j;
            }
            else
            {
                _levels[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 加载具体关卡场景
    /// </summary>
    void LoadLevelScene()
    {
        // Indices 0 to 2 map to their own scenes. Any other value, including 3, loads the last
        // scene.
        if (_curLevel == 0)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("黄金矿工");
        }
        else if (_curLevel == 1)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("分辨宝石");
        }
        else if (_curLevel == 2)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("一笔画");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("护送宝石");
        }
    }

}
