namespace AngleSharp.Dom;

using AngleSharp.Dom.Events;

/// <summary>
/// The event handler property of a document beside IGlobalEventHandlers: onreadystatechange adds
/// or removes a listener of its event on the document.
/// </summary>
public partial class Document
{
    /// <inheritdoc />
    public event DomEventHandler ReadyStateChanged { add => AddEventListener("readystatechange", value, false); remove => RemoveEventListener("readystatechange", value, false); }
}
