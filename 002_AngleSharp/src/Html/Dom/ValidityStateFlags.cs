namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The validity problems of a custom form control.
/// </summary>
[DomName("ValidityStateFlags")]
[Flags]
public enum ValidityStateFlags
{
    /// <summary>
    /// The control is valid.
    /// </summary>
    None = 0,
    /// <summary>
    /// A required value is missing.
    /// </summary>
    [DomName("valueMissing")]
    ValueMissing = 0x1,
    /// <summary>
    /// The value does not fit the type.
    /// </summary>
    [DomName("typeMismatch")]
    TypeMismatch = 0x2,
    /// <summary>
    /// The value does not match the pattern.
    /// </summary>
    [DomName("patternMismatch")]
    PatternMismatch = 0x4,
    /// <summary>
    /// The value is too long.
    /// </summary>
    [DomName("tooLong")]
    TooLong = 0x8,
    /// <summary>
    /// The value is too short.
    /// </summary>
    [DomName("tooShort")]
    TooShort = 0x10,
    /// <summary>
    /// The value is below the minimum.
    /// </summary>
    [DomName("rangeUnderflow")]
    RangeUnderflow = 0x20,
    /// <summary>
    /// The value is above the maximum.
    /// </summary>
    [DomName("rangeOverflow")]
    RangeOverflow = 0x40,
    /// <summary>
    /// The value does not fit the step.
    /// </summary>
    [DomName("stepMismatch")]
    StepMismatch = 0x80,
    /// <summary>
    /// The input cannot be converted to a value.
    /// </summary>
    [DomName("badInput")]
    BadInput = 0x100,
    /// <summary>
    /// A custom error message is set.
    /// </summary>
    [DomName("customError")]
    CustomError = 0x200,
}
