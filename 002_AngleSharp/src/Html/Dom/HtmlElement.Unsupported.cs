// Stand-ins: this project holds no focus handling and no spell checker; these members throw
// NotSupportedException.
namespace AngleSharp.Html.Dom;

using System;

public partial class HtmlElement
{
    /// <summary>
    /// Would focus the element; always throws, as no focus handling is available.
    /// </summary>
    public void DoFocus() =>
        throw new NotSupportedException("No focus handling is available.");

    /// <summary>
    /// Would remove the focus from the element; always throws, as no focus handling is
    /// available.
    /// </summary>
    public void DoBlur() =>
        throw new NotSupportedException("No focus handling is available.");

    /// <summary>
    /// Would check the spelling of the element; always throws, as no spell checker is
    /// available.
    /// </summary>
    public void DoSpellCheck() =>
        throw new NotSupportedException("No spell checker is available.");
}
