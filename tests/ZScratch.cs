using UnityEngine;
using Xunit;
public class ZScratch
{
    [Fact]
    public void Dump()
    {
        string o = Host.Run("结算", "wait 1.5\nshow ResultItem(Clone)\nwait 4\nshow Title\nwait 5", 1, () =>
        {
            new GameObject("VoiceManager").AddComponent<VoiceManager>();
            GameData data = SingletonNormal<GameData>.Instance;
            data.CurLevel = "制作项链"; data.CurRoleIndex = 2; data.GameResultItem = "展示戒指";
        });
        System.IO.File.WriteAllText("/tmp/r7/dump.txt", o + "=====\n" + Host.Run("结算", "wait 1.5\nshow ResultItem(Clone)\nwait 4\nshow Title\nwait 5", 1, () => { new GameObject("VoiceManager").AddComponent<VoiceManager>(); SingletonNormal<GameData>.Instance.CurLevel = "制作项链"; }));
    }
}
