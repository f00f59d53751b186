namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System.Threading.Tasks;

/// <summary>
/// The playback members of media elements.
/// </summary>
[DomExposed("HTMLMediaElement")]
public static class HtmlMediaElementExtensions
{
    /// <summary>
    /// Starts the playback. No media is rendered here, so the task fails with NotSupported.
    /// </summary>
    [DomName("play")]
    public static Task PlayAsync(this IHtmlMediaElement media) =>
        Task.FromException(new DomException(DomError.NotSupported));
}
