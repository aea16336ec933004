/// <summary>
/// One entry in that list. JsonUtility fills these fields by their names.
/// </summary>
[System.Serializable]
public class SpreadUINode
{
    public string Name;
    public string GlobalName;
    public string Packname;
    public string Sprite;
}
