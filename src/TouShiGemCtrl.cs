/// <summary>
/// Uses MoveToTarget_Base unchanged and adds no members of its own.
/// </summary>
public class TouShiGemCtrl : MoveToTarget_Base
{
}
