/*
 * Runs a callback after a delay, using a coroutine on the shared singleton. The other managers use
 * it to order their scene steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaitToDoSomething : SingletonMono<WaitToDoSomething>
{
    public void WaitForTimeToDo(float time, System.Action del)
    {
        // The coroutine belongs to this singleton, not to the caller, so it keeps running even if
        // the calling object is destroyed.
        StartCoroutine(WaitForTime(time,del));
    }

    IEnumerator WaitForTime(float time, System.Action del)
    {
        Debug.Log("等待"+time+"秒");
        // WaitForSeconds uses scaled time. A null callback simply waits and does nothing.
        yield return new WaitForSeconds(time);
        if (del!=null)
        {
            del();
        }
    }
}
