// Stand-ins: this project parses no style sheets; these members throw NotSupportedException.
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

sealed partial class HtmlStyleElement
{
    public IStyleSheet? Sheet => throw new NotSupportedException("No style sheets are available.");
    public Boolean IsDisabled { get => throw new NotSupportedException("No style sheets are available."); set => throw new NotSupportedException("No style sheets are available."); }
}
