namespace AngleSharp.Html.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;

/// <summary>
/// An event of touch points on a touch surface.
/// </summary>
[DomName("TouchEvent")]
public class TouchEvent : UiEvent
{
    /// <summary>
    /// Creates a new touch event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public TouchEvent(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, ITouchList? touches,
        ITouchList? targetTouches, ITouchList? changedTouches, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey)
        : base(type, bubbles, cancelable, view, detail)
    {
        SetValues(touches, targetTouches, changedTouches, ctrlKey, altKey, shiftKey, metaKey);
    }

    /// <summary>
    /// Gets all current touch points.
    /// </summary>
    [DomName("touches")]
    public ITouchList? Touches { get; private set; }

    /// <summary>
    /// Gets the touch points that started on the target.
    /// </summary>
    [DomName("targetTouches")]
    public ITouchList? TargetTouches { get; private set; }

    /// <summary>
    /// Gets the touch points that changed with this event.
    /// </summary>
    [DomName("changedTouches")]
    public ITouchList? ChangedTouches { get; private set; }

    /// <summary>
    /// Gets if the alt key was pressed.
    /// </summary>
    [DomName("altKey")]
    public Boolean IsAltPressed { get; private set; }

    /// <summary>
    /// Gets if the meta key was pressed.
    /// </summary>
    [DomName("metaKey")]
    public Boolean IsMetaPressed { get; private set; }

    /// <summary>
    /// Gets if the control key was pressed.
    /// </summary>
    [DomName("ctrlKey")]
    public Boolean IsCtrlPressed { get; private set; }

    /// <summary>
    /// Gets if the shift key was pressed.
    /// </summary>
    [DomName("shiftKey")]
    public Boolean IsShiftPressed { get; private set; }

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initTouchEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, ITouchList? touches,
        ITouchList? targetTouches, ITouchList? changedTouches, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey)
    {
        Init(type, bubbles, cancelable, view, detail);
        SetValues(touches, targetTouches, changedTouches, ctrlKey, altKey, shiftKey, metaKey);
    }

    private void SetValues(ITouchList? touches, ITouchList? targetTouches, ITouchList? changedTouches, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey)
    {
        Touches = touches;
        TargetTouches = targetTouches;
        ChangedTouches = changedTouches;
        IsCtrlPressed = ctrlKey;
        IsAltPressed = altKey;
        IsShiftPressed = shiftKey;
        IsMetaPressed = metaKey;
    }
}
