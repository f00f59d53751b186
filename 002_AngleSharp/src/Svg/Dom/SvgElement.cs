namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using AngleSharp.Html;
using AngleSharp.Html.Construction;
using System;

/// <summary>
/// Represents a generic svg element.
/// </summary>
public class SvgElement : Element, ISvgElement, IConstructableSvgElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="name">The element name.</param>
    /// <param name="prefix">The prefix (if any).</param>
    /// <param name="flags">The flags to use.</param>
    public SvgElement(Document owner, String name, String? prefix = null, NodeFlags flags = NodeFlags.None)
        : base(owner, name, prefix, NamespaceNames.SvgUri, flags | NodeFlags.SvgMember)
    {
    }

    /// <inheritdoc />
    public override IElement ParseSubtree(String html) =>
        this.ParseHtmlSubtree(html);

    /// <inheritdoc />
    public override Node Clone(Document owner, Boolean deep)
    {
        // The copy is created through the factory registered in the context, so it comes back as
        // the same specialized type as the original. Only the local name and prefix are passed on.
        var factory = Context.GetFactory<IElementFactory<Document, SvgElement>>();
        var result = factory.Create(owner, LocalName, Prefix);
        // Contents are copied only after creation, so they land in an element that already has the
        // right type.
        CloneElement(result, owner, deep);
        return result;
    }
}
