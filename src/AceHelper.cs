using System;
using System.Collections;
using UnityEngine;

public static class AceHelper
{
    /// <summary>
    /// A coroutine that waits the given seconds, then calls back.
    /// </summary>
    public static IEnumerator waitThenCallback(float seconds, Action callback)
    {
        yield return new WaitForSeconds(seconds);
        callback();
    }
}
