// Replacement for the NGUI UI library: tweens. Nothing is animated: a tween that plays jumps straight to
// its end state (forward: `to`, reverse: `from`) and, finished, disables itself. As in a scene, a tween
// that is still enabled when its Start runs plays forward; scene tweens that wait for code are left disabled.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Forward = 1,
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    protected void Start()
    {
        if (enabled) Play(true);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // Jumps to the end state of that direction.
    public void Play(bool forward)
    {
        Apply(forward);
        enabled = false;
    }

    protected abstract void Apply(bool forward);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Apply(bool forward)
    {
        transform.localScale = forward ? to : from;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(bool forward)
    {
        transform.localPosition = forward ? to : from;
    }
}

public class UIPlayTween : MonoBehaviour
{
    // The object whose tweens are played; null = this object.
    public GameObject tweenTarget;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    // Run after the tweens are played (a scene wires e.g. a panel's close method here).
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    // Plays every tween of the target: Play(true) in playDirection, Play(false) against it.
    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        bool tweenForward = forward == (playDirection == AnimationOrTween.Direction.Forward);
        foreach (Component c in target.GetComponents())
        {
            UITweener tween = c as UITweener;
            if (tween != null) tween.Play(tweenForward);
        }
        EventDelegate.Execute(onFinished);
    }
}

// Plays an Animator state on click in a scene; nothing is animated here.
public class UIPlayAnimation : MonoBehaviour
{
}
