// Stand-ins: this project holds no media engine to load text tracks; these members throw
// NotSupportedException.
namespace AngleSharp.Html.Dom;

using AngleSharp.Media.Dom;
using System;

sealed partial class HtmlTrackElement
{
    public TrackReadyState ReadyState => throw new NotSupportedException("No media engine is available.");
    public ITextTrack? Track => throw new NotSupportedException("No media engine is available.");
}
