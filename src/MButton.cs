/*
 * A press shrinks the object to 90% of the scale saved in Awake and fires onDown; a release
 * restores the scale; onClick fires only for a release over the same collider. enable false blocks
 * both handlers.
 */
using UnityEngine;

public class MButton : MUIComponent
{
    public delegate void ButtonHandler(MButton button);

    public ButtonHandler onDown;
    public ButtonHandler onClick;
    public Vector3 baseScale;
    public bool enable = true;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    void OnMouseDown()
    {
        if (!enable) return;
        transform.localScale = baseScale * 0.9f;
        if (onDown != null) onDown(this);
    }

    void OnMouseUp()
    {
        transform.localScale = baseScale;
    }

    void OnMouseUpAsButton()
    {
        if (!enable) return;
        if (onClick != null) onClick(this);
    }
}
