namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The errors of a media element.
/// </summary>
public enum MediaErrorCode
{
    /// <summary>
    /// The fetching was aborted.
    /// </summary>
    [DomName("MEDIA_ERR_ABORTED")]
    Aborted = 1,
    /// <summary>
    /// A network error happened.
    /// </summary>
    [DomName("MEDIA_ERR_NETWORK")]
    Network = 2,
    /// <summary>
    /// The media could not be decoded.
    /// </summary>
    [DomName("MEDIA_ERR_DECODE")]
    Decode = 3,
    /// <summary>
    /// The source is not supported.
    /// </summary>
    [DomName("MEDIA_ERR_SRC_NOT_SUPPORTED")]
    SourceNotSupported = 4,
}
