namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The audio element.
/// </summary>
[DomName("HTMLAudioElement")]
public interface IHtmlAudioElement : IHtmlMediaElement
{
}
