namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// The map element: its areas, and the images of its document that use it.
/// </summary>
sealed class HtmlMapElement(Document owner, String localName, String? prefix = null, NodeFlags flags = NodeFlags.None)
    : HtmlElement(owner, localName, prefix, flags), IHtmlMapElement
{
    private HtmlCollection<IHtmlAreaElement>? _areas;

    public String? Name { get => GetString("name"); set => SetString("name", value); }

    public IHtmlCollection<IHtmlAreaElement> Areas => _areas ??= new(() => GetDescendants().OfType<IHtmlAreaElement>());

    public IHtmlCollection<IHtmlImageElement> Images =>
        new HtmlCollection<IHtmlImageElement>(() => Owner!.GetDescendants().OfType<IHtmlImageElement>().Where(m => m.UseMap == "#" + Name));
}
