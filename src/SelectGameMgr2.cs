/*
 * Runs the level-selection screen with a fixed cycle of four levels. A random side character walks
 * to the role point, and the matching role then appears and waves. When the wave finishes, level
 * icons flicker for 3 s and the next entry of a shuffled level order is shown. After 2 s the
 * matching scene loads through SceneMgr and GameData.CurLevel is set. The level order and play
 * count are static, so they carry over between visits until all four levels have been shown.
 */
using DragonBones;
using DG.Tweening;
using UnityEngine;

public class SelectGameMgr2 : MonoBehaviour
{
    [SerializeField] private GameObject[] _levels;
    [SerializeField] private GameObject[] _sideRoles;
    [SerializeField] private GameObject[] _roles;
    [SerializeField] private GameObject _rolePoint;
    [SerializeField] private GameObject _goDisplay;

    /// <summary>
    /// A shuffled copy of level indices 0 to 3. It is static, so it survives a scene reload and
    /// each visit takes the next entry.
    /// </summary>
    private static int[] _curLvArr;//保存当前关卡数组
    /// <summary>
    /// Counts the levels shown in the current cycle and wraps from 4 to 0. A value of 0 in Start
    /// means a new cycle, so the order is shuffled again.
    /// </summary>
    private static int _playTimes;//记录播放的次数
    private int _curLevel;//记录当前播放的关卡
    private int _curRoleIndex;//记录选中角色的下标
    private UnityEngine.GameObject _curSideRole;
    private UnityEngine.GameObject _curRole;//当前选择的角色
    private UnityArmatureComponent _roleBone;

    void Start()
    {
        // The side character is picked before the level order, and its index also chooses the main
        // role in CreateRole.
        RandomSideRole();
        // The shuffle runs only at the start of a cycle. Otherwise the order already started would
        // change partway through.
        if (_playTimes == 0)
        {
            RandomLvArr();
        }
        Singleton<AudioManager>.Instance.PlayBGM("BGM_1");
    }

    /// <summary>
    /// 开始随机关卡
    /// </summary>
    void StartRandomLevel()
    {
        //随机出战
        InvokeRepeating("RandomLevel", 0, 0.2f);
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(3f, () =>
        {
            CancelInvoke("RandomLevel");
            //关闭显示的所有关卡
            for (int i = 0; i < _levels.Length; i++)
            {
                // All icons are hidden first, so that only the predetermined level stays visible,
                // whatever the last random flicker showed.
                _levels[i].SetActive(false);
            }
            //播放随机的关卡
            _levels[_curLvArr[_playTimes]].SetActive(true);
            //播放音效
            Debug.Log("关卡确定的音效");
            Singleton<AudioManager>.Instance.PlayEffect("闪亮4");
            // The flicker is only decoration here: the level comes from the shuffled order. For
            // example, with order [2,0,3,1] and _playTimes 1, level 0 is chosen and _playTimes
            // becomes 2.
            _curLevel = _curLvArr[_playTimes];
            // The counter is advanced before the scene loads, so the next visit to this screen
            // continues the order from the following entry.
            _playTimes++;
            // After the fourth level the counter goes back to 0, so the next Start builds a new
            // shuffled order.
            if (_playTimes >= 4)
            {
                _playTimes = 0;
            }
            //进入场景
            SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () =>
            {
                // LoadLevelScene reads _curLevel, which was set above before this delay started.
                LoadLevelScene();
            });
        });

    }

    /// <summary>
    /// 随机边上的显示角色
    /// </summary>
    void RandomSideRole()
    {
        int i = Random.Range(0, _sideRoles.Length);
        _curRoleIndex = i;
        _curSideRole = Instantiate(_sideRoles[i]);
        _curSideRole.GetComponent<UnityArmatureComponent>().animation.Play("Walk", -1);
        //播放走路音效
        Debug.Log("角色走路音效");
        Singleton<AudioManager>.Instance.PlayEffect("角色走路");
        // The side character tweens only along the x axis to the role point over 2 s. Its arrival
        // starts the main role through OnSideRoleMove.
        _curSideRole.transform.DOMoveX(_rolePoint.transform.position.x, 2f).onComplete = OnSideRoleMove;
        // The index is stored in GameData as well as in _curRoleIndex, so other scenes can tell
        // which character was chosen.
        SingletonNormal<GameData>.Instance.CurRoleIndex = i;
    }

    /// <summary>
    /// 边上角色移动完成回调
    /// </summary>
    private void OnSideRoleMove()
    {
        // The walking character is hidden rather than destroyed, and the matching main role is
        // created in its place at the role point.
        _curSideRole.SetActive(false);
        CreateRole();
        //停止走路音效
        Debug.Log("停止角色走路音效");
        Singleton<AudioManager>.Instance.StopEffect("角色走路");
    }
    /// <summary>
    /// 创建主角
    /// </summary>
    void CreateRole()
    {
        // The main role uses the same index as the side character, so _roles and _sideRoles have
        // to list their characters in the same order.
        _curRole = Instantiate(_roles[_curRoleIndex]);
        _curRole.transform.SetParent(_rolePoint.transform);
        _roleBone = _curRole.GetComponent<UnityArmatureComponent>();
        // COMPLETE fires for every animation that finishes, so OnRoleBoneAnimFinish filters by
        // name to react only to "Wave".
        _roleBone.AddDBEventListener(EventObject.COMPLETE, OnRoleBoneAnimFinish);
        _roleBone.animation.Play("Wave", 1);
        Debug.Log("你好问候语");
        VoiceManager.Instance.PlayVoices("你好");
        SingletonNormal<GameData>.Instance.CurRole = _roles[_curRoleIndex].name;
    }

    /// <summary>
    /// 角色骨骼动画播放完毕回调
    /// </summary>
    /// <param name="type"></param>
    /// <param name="eo"></param>
    private void OnRoleBoneAnimFinish(string type, EventObject eo)
    {
        // Only the end of "Wave" starts the level roll. Completions of "Order" or any other
        // animation are ignored.
        if (eo.animationState.name == "Wave")
        {
            _goDisplay.SetActive(true);
            _roleBone.animation.Play("Order", -1);
            Debug.Log("嗯。。。嗯。。。");
            VoiceManager.Instance.PlayVoices("嗯拉长音");
            StartRandomLevel();
        }

    }
    /// <summary>
    /// 加载具体关卡场景
    /// </summary>
    void LoadLevelScene()
    {
        // Each level index loads its own scene and records a matching CurLevel name in GameData.
        // Any index from 3 upwards takes the last branch.
        if (_curLevel == 0)
        {
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("黄金矿工");
            SingletonNormal<GameData>.Instance.CurLevel = "制作戒指";
        }
        else if (_curLevel == 1)
        {
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("分辨宝石");
            SingletonNormal<GameData>.Instance.CurLevel = "制作项链";
        }
        else if (_curLevel == 2)
        {
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("一笔画");
            SingletonNormal<GameData>.Instance.CurLevel = "制作头饰";
        }
        else
        {
            SingletonNormal<SceneMgr>.Instance.LoadNextScene("护送宝石");
            SingletonNormal<GameData>.Instance.CurLevel = "制作手表";
        }
    }
    /// <summary>
    /// Flickers purely as decoration: unlike the other selection manager, this method does not
    /// write _curLevel, so it cannot change which level loads.
    /// </summary>
    void RandomLevel()
    {
        int i = Random.Range(0, _levels.Length);
        for (int j = 0; j < _levels.Length; j++)
        {
            if (j == i)
            {
                _levels[j].SetActive(true);
            }
            else
            {
                _levels[j].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 随机一个数组，该数组为本次所出场的关卡
    /// </summary>
    void RandomLvArr()
    {
        // A fresh array of the four level indices is built each cycle, so every level appears
        // exactly once per cycle of four.
        _curLvArr = new int[] { 0, 1, 2, 3 };
        Shuffle(_curLvArr);
        for (int i = 0; i < _curLvArr.Length; i++)
        {
            Debug.Log(_curLvArr[i]);
        }
    }
    /// <summary>
    /// 随机洗牌
    /// </summary>
    /// <param name="array"></param>
    void Shuffle(int[] array)
    {
        int temp;
        int rand;
        // Fisher–Yates: each slot swaps with a random index from 0 to i inclusive (hence i + 1),
        // which gives every order with equal chance.
        for (var i = array.Length - 1; i > 0; i--)
        {
            // Random.Range with integers excludes the upper bound, so i + 1 lets index i swap with
            // itself. For i = 3 the partner is drawn from 0 to 3.
            rand = Random.Range(0, (i + 1));
            temp = array[i];
            array[i] = array[rand];
            array[rand] = temp;
        }
    }
}
