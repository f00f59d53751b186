namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a pointing device.
/// </summary>
[DomName("MouseEvent")]
public class MouseEvent : UiEvent
{
    /// <summary>
    /// Creates a new mouse event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public MouseEvent(String type, MouseButtons buttons, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail,
        Int32 screenX, Int32 screenY, Int32 clientX, Int32 clientY, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey,
        MouseButton button, IEventTarget? relatedTarget, Int32 movementX, Int32 movementY)
        : base(type, bubbles, cancelable, view, detail)
    {
        Buttons = buttons;
        SetPosition(screenX, screenY, clientX, clientY);
        SetModifiers(ctrlKey, altKey, shiftKey, metaKey);
        Button = button;
        Target = relatedTarget;
        MovementX = movementX;
        MovementY = movementY;
    }

    /// <summary>
    /// Gets the horizontal position relative to the viewport, the same as clientX.
    /// </summary>
    [DomName("x")]
    public Int32 X => ClientX;

    /// <summary>
    /// Gets the vertical position relative to the viewport, the same as clientY.
    /// </summary>
    [DomName("y")]
    public Int32 Y => ClientY;

    /// <summary>
    /// Gets the horizontal position on the screen.
    /// </summary>
    [DomName("screenX")]
    public Int32 ScreenX { get; private set; }

    /// <summary>
    /// Gets the vertical position on the screen.
    /// </summary>
    [DomName("screenY")]
    public Int32 ScreenY { get; private set; }

    /// <summary>
    /// Gets the horizontal position relative to the viewport.
    /// </summary>
    [DomName("clientX")]
    public Int32 ClientX { get; private set; }

    /// <summary>
    /// Gets the vertical position relative to the viewport.
    /// </summary>
    [DomName("clientY")]
    public Int32 ClientY { get; private set; }

    /// <summary>
    /// Gets the horizontal movement since the last move event.
    /// </summary>
    [DomName("movementX")]
    public Int32 MovementX { get; }

    /// <summary>
    /// Gets the vertical movement since the last move event.
    /// </summary>
    [DomName("movementY")]
    public Int32 MovementY { get; }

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
    /// Gets the button that changed its state.
    /// </summary>
    [DomName("button")]
    public MouseButton Button { get; private set; }

    /// <summary>
    /// Gets the buttons that are pressed.
    /// </summary>
    [DomName("buttons")]
    public MouseButtons Buttons { get; }

    /// <summary>
    /// Gets the secondary target, e.g. the element the pointer left.
    /// </summary>
    [DomName("relatedTarget")]
    public IEventTarget? Target { get; private set; }

    /// <summary>
    /// Checks if the given modifier key (Control, Shift, Alt or Meta) was pressed.
    /// </summary>
    [DomName("getModifierState")]
    public Boolean GetModifierState(String key) => key switch
    {
        "Control" => IsCtrlPressed,
        "Shift" => IsShiftPressed,
        "Alt" => IsAltPressed,
        "Meta" => IsMetaPressed,
        _ => false,
    };

    /// <summary>
    /// Sets the values of the event.
    /// </summary>
    [DomName("initMouseEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, Int32 screenX, Int32 screenY,
        Int32 clientX, Int32 clientY, Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey, MouseButton button, IEventTarget? relatedTarget)
    {
        Init(type, bubbles, cancelable, view, detail);
        SetPosition(screenX, screenY, clientX, clientY);
        SetModifiers(ctrlKey, altKey, shiftKey, metaKey);
        Button = button;
        Target = relatedTarget;
    }

    /// <summary>
    /// Sets the modifier keys from a list such as "Control Shift".
    /// </summary>
    internal void SetModifiers(String? modifiersList)
    {
        var keys = (modifiersList ?? String.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        SetModifiers(Array.IndexOf(keys, "Control") >= 0, Array.IndexOf(keys, "Alt") >= 0, Array.IndexOf(keys, "Shift") >= 0, Array.IndexOf(keys, "Meta") >= 0);
    }

    private void SetPosition(Int32 screenX, Int32 screenY, Int32 clientX, Int32 clientY)
    {
        ScreenX = screenX;
        ScreenY = screenY;
        ClientX = clientX;
        ClientY = clientY;
    }

    private void SetModifiers(Boolean ctrlKey, Boolean altKey, Boolean shiftKey, Boolean metaKey)
    {
        IsCtrlPressed = ctrlKey;
        IsAltPressed = altKey;
        IsShiftPressed = shiftKey;
        IsMetaPressed = metaKey;
    }
}
