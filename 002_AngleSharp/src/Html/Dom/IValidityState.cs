namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The validity of a form control.
/// </summary>
[DomName("ValidityState")]
public interface IValidityState
{
    /// <summary>
    /// Gets the value missing flag.
    /// </summary>
    [DomName("valueMissing")]
    Boolean IsValueMissing { get; }

    /// <summary>
    /// Gets the type mismatch flag.
    /// </summary>
    [DomName("typeMismatch")]
    Boolean IsTypeMismatch { get; }

    /// <summary>
    /// Gets the pattern mismatch flag.
    /// </summary>
    [DomName("patternMismatch")]
    Boolean IsPatternMismatch { get; }

    /// <summary>
    /// Gets the too long flag.
    /// </summary>
    [DomName("tooLong")]
    Boolean IsTooLong { get; }

    /// <summary>
    /// Gets the too short flag.
    /// </summary>
    [DomName("tooShort")]
    Boolean IsTooShort { get; }

    /// <summary>
    /// Gets the bad input flag.
    /// </summary>
    [DomName("badInput")]
    Boolean IsBadInput { get; }

    /// <summary>
    /// Gets the range underflow flag.
    /// </summary>
    [DomName("rangeUnderflow")]
    Boolean IsRangeUnderflow { get; }

    /// <summary>
    /// Gets the range overflow flag.
    /// </summary>
    [DomName("rangeOverflow")]
    Boolean IsRangeOverflow { get; }

    /// <summary>
    /// Gets the step mismatch flag.
    /// </summary>
    [DomName("stepMismatch")]
    Boolean IsStepMismatch { get; }

    /// <summary>
    /// Gets the custom error flag.
    /// </summary>
    [DomName("customError")]
    Boolean IsCustomError { get; }

    /// <summary>
    /// Gets the valid flag.
    /// </summary>
    [DomName("valid")]
    Boolean IsValid { get; }
}
