/*
 * Supplies the attribute-backed members shared by audio and video: src through GetUrl, mediagroup
 * as a string, four presence flags, and crossorigin and preload through GetKeyword. Crossorigin
 * reads null when its attribute is absent. The setters write values without checking them against
 * the keywords. The playback members of this class all throw NotSupportedException.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The base of the audio and video elements; the playback members are stand-ins.
/// </summary>
abstract partial class HtmlMediaElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMediaElement
{
    public String? Source { get => GetUrl("src"); set => SetString("src", value); }
    public String? CrossOrigin { get => HasAttribute("crossorigin") ? GetKeyword("crossorigin", "", "anonymous", "anonymous", "use-credentials") : null; set => SetString("crossorigin", value); }
    public String? Preload { get => GetKeyword("preload", "auto", "auto", "none", "metadata", "auto"); set => SetString("preload", value); }
    public String? MediaGroup { get => GetString("mediagroup"); set => SetString("mediagroup", value); }
    public Boolean IsAutoplay { get => HasAttribute("autoplay"); set => SetBooleanAttribute("autoplay", value); }
    public Boolean IsLoop { get => HasAttribute("loop"); set => SetBooleanAttribute("loop", value); }
    public Boolean IsShowingControls { get => HasAttribute("controls"); set => SetBooleanAttribute("controls", value); }
    public Boolean IsDefaultMuted { get => HasAttribute("muted"); set => SetBooleanAttribute("muted", value); }
}
