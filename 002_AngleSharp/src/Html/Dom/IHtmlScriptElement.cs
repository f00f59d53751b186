namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

/// <summary>
/// The script element.
/// </summary>
[DomName("HTMLScriptElement")]
public interface IHtmlScriptElement : IHtmlElement
{
    /// <summary>
    /// Gets or sets the address of the resource.
    /// </summary>
    [DomName("src")]
    String? Source { get; set; }

    /// <summary>
    /// Gets or sets the async flag.
    /// </summary>
    [DomName("async")]
    Boolean IsAsync { get; set; }

    /// <summary>
    /// Gets or sets the defer flag.
    /// </summary>
    [DomName("defer")]
    Boolean IsDeferred { get; set; }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    [DomName("type")]
    String? Type { get; set; }

    /// <summary>
    /// Gets or sets the character encoding.
    /// </summary>
    [DomName("charset")]
    String? CharacterSet { get; set; }

    /// <summary>
    /// Gets or sets the CORS setting.
    /// </summary>
    [DomName("crossOrigin")]
    String? CrossOrigin { get; set; }

    /// <summary>
    /// Gets or sets the text.
    /// </summary>
    [DomName("text")]
    String? Text { get; set; }

    /// <summary>
    /// Gets or sets the integrity metadata.
    /// </summary>
    [DomName("integrity")]
    String? Integrity { get; set; }
}
