/*
 * Process-wide game state; GameEnd reads CurLevel to choose its ending animation.
 */
using UnityEngine;

public class GameData : SingletonNormal<GameData>
{
	public string CurRole;
	public int CurRoleIndex;
	public string Necklace = "项链白";
	public string GameResultItem;
	public string CurLevel;
}
