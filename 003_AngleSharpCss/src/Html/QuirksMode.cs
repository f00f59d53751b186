namespace AngleSharp.Dom;

/// <summary>
/// The quirks modes of a document.
/// </summary>
public enum QuirksMode
{
    /// <summary>No quirks: the standards mode.</summary>
    Off,
    /// <summary>Limited quirks.</summary>
    Limited,
    /// <summary>Quirks mode.</summary>
    On,
}
