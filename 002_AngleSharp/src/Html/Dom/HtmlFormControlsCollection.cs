namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// The listed elements of a form or fieldset.
/// </summary>
sealed class HtmlFormControlsCollection(Func<IEnumerable<IHtmlElement>> elements)
    : HtmlCollection<IHtmlElement>(elements), IHtmlFormControlsCollection;
