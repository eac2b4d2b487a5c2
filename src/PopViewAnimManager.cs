using UnityEngine;

/// <summary>
/// Pop-up in/out. The slide ends at once: in shows the target, out hides it and then sends
/// callbackMethod to callbackTarget when both are given (e.g. "Destroy").
/// </summary>
public static class PopViewAnimManager
{
    public static void PlayIn(GameObject target, PopViewInOutAnim anim, float time, GameObject callbackTarget)
    {
        target.SetActive(true);
    }

    public static void PlayOut(GameObject target, PopViewInOutAnim anim, float time, GameObject callbackTarget, string callbackMethod = null)
    {
        target.SetActive(false);
        if (callbackTarget != null && !string.IsNullOrEmpty(callbackMethod))
        {
            callbackTarget.SendMessage(callbackMethod);
        }
    }
}
