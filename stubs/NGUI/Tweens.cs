// NGUI replacement: the tweens and the drag-and-drop item of the NGUI interface library, written
// here from their callers. A tween runs while it is enabled and calls its finish callbacks; the drag
// item moves by the drag that NGUI's event system (here, the host) hands to it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float factor;
    private bool forward = true;

    protected abstract void OnUpdate(float factor);

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        OnUpdate(factor);
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    /// <summary>
    /// Runs on real time, as NGUI's tweens ignore the time scale; at the end it turns itself off
    /// and calls onFinished.
    /// </summary>
    void Update()
    {
        float delta = duration > 0 ? Time.unscaledDeltaTime / duration : 1f;
        factor += forward ? delta : -delta;
        bool done = factor >= 1f || factor <= 0f;
        factor = Mathf.Clamp01(factor);
        OnUpdate(factor);
        if (done)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.alpha = from + (to - from) * factor;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>
/// An item that follows a drag. The host calls OnPress and OnDrag as NGUI's event system would.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
    protected Transform mTrans;
    private bool dragging;

    protected virtual void Start()
    {
        mTrans = transform;
    }

    protected virtual void OnDragDropStart()
    {
        dragging = true;
    }

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        mTrans.position = mTrans.position + delta;
    }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        dragging = false;
    }

    /// <summary>
    /// NGUI event: a drag by delta (world units) while the item is held.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        if (!enabled || !gameObject.active)
        {
            return;
        }
        if (!dragging)
        {
            OnDragDropStart();
        }
        OnDragDropMove(new Vector3(delta.x, delta.y, 0));
    }

    /// <summary>
    /// NGUI event: the touch on the item goes down or up; letting go releases it.
    /// </summary>
    public void OnPress(bool isPressed)
    {
        if (!isPressed && dragging)
        {
            OnDragDropRelease(null);
        }
    }
}
