using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The top-level shape of the SpreadUIConfig JSON that holds the node list.
/// </summary>
[System.Serializable]
public class SpreadUIData
{
    public List<SpreadUINode> SpreadUIList;
}
