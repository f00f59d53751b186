namespace AngleSharp.Media.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The error of a media element.
/// </summary>
[DomName("MediaError")]
public interface IMediaError
{
    /// <summary>
    /// Gets the code.
    /// </summary>
    [DomName("code")]
    MediaErrorCode Code { get; }
}
