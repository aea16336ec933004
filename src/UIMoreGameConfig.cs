/*
 * Picks the promotion-list config path from CurrentConfig and lazily parses that JSON into
 * SpreadUINode entries on first access. The result is cached afterwards.
 */
using System.Collections.Generic;

public class UIMoreGameConfig : Singleton<UIMoreGameConfig>
{
    public enum Config
    {
        Oppo,
        Vivo,
        XiaoMi
    };

    public Config CurrentConfig;
    private string _configPath;

    private List<SpreadUINode> _spreadUIList;
    public List<SpreadUINode> SpreadUIList
    {
        get
        {
            // The list loads once, so changing CurrentConfig after the first read has no effect.
            if (_spreadUIList == null)
            {
                switch (CurrentConfig)
                {
                    case Config.Oppo:
                        _configPath = "Config/Oppo/SpreadUIConfig";
                        break;
                    case Config.Vivo:
                        _configPath = "Config/Vivo/SpreadUIConfig";
                        break;
                    case Config.XiaoMi:
                        _configPath = "Config/XiaoMi/SpreadUIConfig";
                        break;
                    // Reached only for a value outside the three defined members, such as an
                    // out-of-range cast, and it falls back to the first member's path.
                    default:
                        _configPath = "Config/Oppo/SpreadUIConfig";
                        break;
                }

                // If AnalysisJson throws, this empty list stays cached and later reads return it
                // without retrying.
                _spreadUIList = new List<SpreadUINode>();
                SpreadUIData spreadUIData = ConfigManagerByJson.AnalysisJson<SpreadUIData>(_configPath);
                _spreadUIList = spreadUIData.SpreadUIList;
            }
            return _spreadUIList;
        }
    }
}
