/*
 * Declares nothing beyond what MoveToTarget_Base provides.
 */
using UnityEngine;

public class PendantCtrl : MoveToTarget_Base
{
}
