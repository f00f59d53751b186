namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The verdicts of a node filter.
/// </summary>
public enum FilterResult
{
    /// <summary>
    /// The node is shown.
    /// </summary>
    [DomName("FILTER_ACCEPT")]
    Accept = 1,
    /// <summary>
    /// The node and its subtree are left out.
    /// </summary>
    [DomName("FILTER_REJECT")]
    Reject = 2,
    /// <summary>
    /// The node is left out, but its children may be shown.
    /// </summary>
    [DomName("FILTER_SKIP")]
    Skip = 3,
}
