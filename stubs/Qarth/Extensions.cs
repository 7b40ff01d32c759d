// Stand-in for the Qarth framework's extension methods on engine types (no namespace: the game's
// files call them with only UnityEngine imported).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public static class QarthExtensions
{
    public static Coroutine CallWithDelay(this MonoBehaviour mono, Action action, float delay = 0)
    {
        return mono.StartCoroutine(Delay(action, delay));
    }

    private static IEnumerator Delay(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }

    public static RectTransform rectTransform(this Component component)
    {
        return component.GetComponent<RectTransform>();
    }

    // Turns the transform toward the target on the ground plane only.
    public static void LookAtXZ(this Transform transform, Vector3 target)
    {
        target.y = transform.position.y;
        transform.LookAt(target);
    }

    // No frames are drawn, so the scroll lands on its end position at once.
    public static void DoScrollHorizontal(this ScrollRect scrollRect, float position, float duration)
    {
        scrollRect.horizontalNormalizedPosition = position;
    }
}
