namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a turned wheel.
/// </summary>
[DomName("WheelEvent")]
public class WheelEvent : MouseEvent
{
    /// <summary>
    /// Creates a new wheel event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public WheelEvent(String type, MouseButtons buttons, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail,
        Int32 screenX, Int32 screenY, Int32 clientX, Int32 clientY, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey,
        MouseButton button, IEventTarget? relatedTarget, Double deltaX, Double deltaY, Double deltaZ, WheelMode deltaMode,
        Int32 movementX, Int32 movementY)
        : base(type, buttons, bubbles, cancelable, view, detail, screenX, screenY, clientX, clientY, ctrlKey, altKey, shiftKey, metaKey, button, relatedTarget, movementX, movementY)
    {
        DeltaX = deltaX;
        DeltaY = deltaY;
        DeltaZ = deltaZ;
        DeltaMode = deltaMode;
    }

    /// <summary>
    /// Gets the horizontal scroll amount.
    /// </summary>
    [DomName("deltaX")]
    public Double DeltaX { get; private set; }

    /// <summary>
    /// Gets the vertical scroll amount.
    /// </summary>
    [DomName("deltaY")]
    public Double DeltaY { get; private set; }

    /// <summary>
    /// Gets the scroll amount along the z-axis.
    /// </summary>
    [DomName("deltaZ")]
    public Double DeltaZ { get; private set; }

    /// <summary>
    /// Gets the unit of the deltas.
    /// </summary>
    [DomName("deltaMode")]
    public WheelMode DeltaMode { get; private set; }

    /// <summary>
    /// Sets the values of the event; the modifiers come as a list such as "Control Shift".
    /// </summary>
    [DomName("initWheelEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, Int32 screenX, Int32 screenY,
        Int32 clientX, Int32 clientY, MouseButton button, IEventTarget? relatedTarget, String? modifiersList,
        Double deltaX, Double deltaY, Double deltaZ, WheelMode deltaMode)
    {
        Init(type, bubbles, cancelable, view, detail, screenX, screenY, clientX, clientY, false, false, false, false, button, relatedTarget);
        SetModifiers(modifiersList);
        DeltaX = deltaX;
        DeltaY = deltaY;
        DeltaZ = deltaZ;
        DeltaMode = deltaMode;
    }
}
