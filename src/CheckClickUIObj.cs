/*
 * Reports whether the pointer is over a UI object, and returns false when there is no current
 * EventSystem.
 */
using UnityEngine.EventSystems;

public class CheckClickUIObj
{
    //指针是否在UI上
    public static bool CheckIsClickUIObj()
    {
        return EventSystem.current != null && EventSystem.current.IsPointerOverGameObject();
    }
}
