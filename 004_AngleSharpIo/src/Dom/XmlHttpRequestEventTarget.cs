namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The event target of a request and of its upload.
/// </summary>
[DomName("XMLHttpRequestEventTarget")]
public abstract class XmlHttpRequestEventTarget : EventTarget
{
}
