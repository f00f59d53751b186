namespace AngleSharp.Dom;

using System;

/// <summary>
/// The namespaces of elements.
/// </summary>
public static class NamespaceNames
{
    /// <summary>
    /// The namespace of HTML elements.
    /// </summary>
    public const String HtmlUri = "http://www.w3.org/1999/xhtml";

    /// <summary>
    /// The namespace of SVG elements.
    /// </summary>
    public const String SvgUri = "http://www.w3.org/2000/svg";

    /// <summary>
    /// The namespace of the xml prefix.
    /// </summary>
    public const String XmlUri = "http://www.w3.org/XML/1998/namespace";

    /// <summary>
    /// The namespace of the xmlns prefix and attribute.
    /// </summary>
    public const String XmlNsUri = "http://www.w3.org/2000/xmlns/";
}
