namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;

/// <summary>
/// The locations of keys on a keyboard.
/// </summary>
public enum KeyboardLocation
{
    /// <summary>
    /// A key without a location of its own.
    /// </summary>
    [DomName("DOM_KEY_LOCATION_STANDARD")]
    Standard = 0,
    /// <summary>
    /// The left one of a pair of keys.
    /// </summary>
    [DomName("DOM_KEY_LOCATION_LEFT")]
    Left = 1,
    /// <summary>
    /// The right one of a pair of keys.
    /// </summary>
    [DomName("DOM_KEY_LOCATION_RIGHT")]
    Right = 2,
    /// <summary>
    /// A key of the numeric keypad.
    /// </summary>
    [DomName("DOM_KEY_LOCATION_NUMPAD")]
    NumPad = 3,
}
