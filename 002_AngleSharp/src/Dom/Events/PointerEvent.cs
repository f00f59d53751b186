namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a pointer: a mouse, pen or touch contact.
/// </summary>
[DomName("PointerEvent")]
public class PointerEvent : MouseEvent
{
    /// <summary>
    /// Creates a new pointer event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public PointerEvent(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail,
        Int32 screenX, Int32 screenY, Int32 clientX, Int32 clientY, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey,
        MouseButton button, MouseButtons buttons, IEventTarget? relatedTarget, Int32 pointerId, Double width, Double height,
        Double pressure, Double tangentialPressure, Int32 tiltX, Int32 tiltY, Int32 twist, String? pointerType, Boolean isPrimary,
        Int32 movementX, Int32 movementY)
        : base(type, buttons, bubbles, cancelable, view, detail, screenX, screenY, clientX, clientY, ctrlKey, altKey, shiftKey, metaKey, button, relatedTarget, movementX, movementY)
    {
        PointerId = pointerId;
        Width = width;
        Height = height;
        Pressure = pressure;
        TangentialPressure = tangentialPressure;
        TiltX = tiltX;
        TiltY = tiltY;
        Twist = twist;
        PointerType = pointerType;
        IsPrimary = isPrimary;
    }

    /// <summary>
    /// Gets the identifier of the pointer.
    /// </summary>
    [DomName("pointerId")]
    public Int32 PointerId { get; }

    /// <summary>
    /// Gets the width of the contact geometry.
    /// </summary>
    [DomName("width")]
    public Double Width { get; }

    /// <summary>
    /// Gets the height of the contact geometry.
    /// </summary>
    [DomName("height")]
    public Double Height { get; }

    /// <summary>
    /// Gets the pressure, from 0 to 1.
    /// </summary>
    [DomName("pressure")]
    public Double Pressure { get; }

    /// <summary>
    /// Gets the tangential (barrel) pressure, from -1 to 1.
    /// </summary>
    [DomName("tangentialPressure")]
    public Double TangentialPressure { get; }

    /// <summary>
    /// Gets the tilt along the x-axis in degrees.
    /// </summary>
    [DomName("tiltX")]
    public Int32 TiltX { get; }

    /// <summary>
    /// Gets the tilt along the y-axis in degrees.
    /// </summary>
    [DomName("tiltY")]
    public Int32 TiltY { get; }

    /// <summary>
    /// Gets the clockwise rotation in degrees.
    /// </summary>
    [DomName("twist")]
    public Int32 Twist { get; }

    /// <summary>
    /// Gets the kind of the pointer, e.g. mouse, pen or touch.
    /// </summary>
    [DomName("pointerType")]
    public String? PointerType { get; }

    /// <summary>
    /// Gets if the pointer is the primary one of its kind.
    /// </summary>
    [DomName("isPrimary")]
    public Boolean IsPrimary { get; }
}
