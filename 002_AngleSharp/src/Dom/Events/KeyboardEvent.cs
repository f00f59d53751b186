namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An event of a key on a keyboard.
/// </summary>
[DomName("KeyboardEvent")]
public class KeyboardEvent : UiEvent
{
    /// <summary>
    /// Creates a new keyboard event.
    /// </summary>
    [DomConstructor]
    [DomInitDict(1)]
    public KeyboardEvent(String type, String? code, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, String? key,
        KeyboardLocation location, Boolean ctrlKey, Boolean shiftKey, Boolean altKey, Boolean metaKey, Boolean repeat, Boolean isComposing)
        : base(type, bubbles, cancelable, view, detail)
    {
        Code = code;
        Key = key;
        Location = location;
        IsCtrlPressed = ctrlKey;
        IsShiftPressed = shiftKey;
        IsAltPressed = altKey;
        IsMetaPressed = metaKey;
        IsRepeated = repeat;
        IsComposing = isComposing;
    }

    /// <summary>
    /// Gets the code of the physical key.
    /// </summary>
    [DomName("code")]
    public String? Code { get; }

    /// <summary>
    /// Gets if the event happens during a composition.
    /// </summary>
    [DomName("isComposing")]
    public Boolean IsComposing { get; }

    /// <summary>
    /// Gets the value of the key.
    /// </summary>
    [DomName("key")]
    public String? Key { get; private set; }

    /// <summary>
    /// Gets the location of the key.
    /// </summary>
    [DomName("location")]
    public KeyboardLocation Location { get; private set; }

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
    /// Gets if the key is held down and repeats.
    /// </summary>
    [DomName("repeat")]
    public Boolean IsRepeated { get; private set; }

    /// <summary>
    /// Gets the locale of the keyboard, if known.
    /// </summary>
    [DomName("locale")]
    public String? Locale { get; }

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
    /// Sets the values of the event; the modifiers come as a list such as "Control Shift".
    /// </summary>
    [DomName("initKeyboardEvent")]
    public void Init(String type, Boolean bubbles, Boolean cancelable, IWindow? view, Int32 detail, String? key,
        KeyboardLocation location, String? modifiersList, Boolean repeat)
    {
        var keys = (modifiersList ?? String.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Init(type, bubbles, cancelable, view, detail);
        Key = key;
        Location = location;
        IsCtrlPressed = Array.IndexOf(keys, "Control") >= 0;
        IsShiftPressed = Array.IndexOf(keys, "Shift") >= 0;
        IsAltPressed = Array.IndexOf(keys, "Alt") >= 0;
        IsMetaPressed = Array.IndexOf(keys, "Meta") >= 0;
        IsRepeated = repeat;
    }
}
