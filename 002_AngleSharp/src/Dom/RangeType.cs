namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The pairs of boundary points that ranges compare.
/// </summary>
public enum RangeType
{
    /// <summary>
    /// The start of one with the start of the other.
    /// </summary>
    [DomName("START_TO_START")]
    StartToStart = 0,
    /// <summary>
    /// The start of one with the end of the other.
    /// </summary>
    [DomName("START_TO_END")]
    StartToEnd = 1,
    /// <summary>
    /// The end of one with the end of the other.
    /// </summary>
    [DomName("END_TO_END")]
    EndToEnd = 2,
    /// <summary>
    /// The end of one with the start of the other.
    /// </summary>
    [DomName("END_TO_START")]
    EndToStart = 3,
}
