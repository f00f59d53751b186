namespace AngleSharp.Dom;

using AngleSharp.Html;
using AngleSharp.Html.Dom;
using AngleSharp.Text;
using System;

public abstract partial class Element
{
    /// <summary>
    /// Gets the HTML serialization of the children (of the content, for a template), or
    /// replaces them by the parsed HTML.
    /// </summary>
    public String InnerHtml
    {
        get => HtmlSerializer.SerializeChildren(this);
        set => ReplaceChildrenWith(ParseFragment(this, value));
    }

    /// <summary>
    /// Gets the HTML serialization of the element, or replaces the element by the HTML parsed in
    /// the context of its parent; nothing happens without a parent, and a document as parent
    /// throws NoModificationAllowedError.
    /// </summary>
    public String OuterHtml
    {
        get => HtmlSerializer.Serialize(this);
        set
        {
            if (Parent is Document)
            {
                throw new DomException(DomError.NoModificationAllowed);
            }
            else if (Parent is { } parent)
            {
                parent.ReplaceChild(ParseFragment(parent as Element ?? CreateBody(), value), this);
            }
        }
    }

    /// <summary>
    /// Parses the HTML in the context of the element, or of its parent for a position beside it,
    /// and inserts the nodes at the position. Another position throws SyntaxError; a missing
    /// parent or a document as parent, where it is needed, throws NoModificationAllowedError.
    /// </summary>
    public void Insert(AdjacentPosition position, String html)
    {
        var where = Enum.IsDefined(position) ? position.ToString().ToAsciiLowercase() : throw new DomException(DomError.Syntax);
        var context = where is "beforebegin" or "afterend" ? Parent : this;

        if (context is null or Document)
        {
            throw new DomException(DomError.NoModificationAllowed);
        }

        InsertAdjacent(where, ParseFragment(context is Element and not HtmlElement { LocalName: "html" } ? (Element)context : CreateBody(), html));
    }

    /// <summary>
    /// Replaces the children (of the content, for a template) by the parsed HTML.
    /// </summary>
    public void SetHtmlUnsafe(String html) => InnerHtml = html;

    /// <summary>
    /// Parses the HTML as the contents of the context element into a fragment of the document
    /// that made the nodes.
    /// </summary>
    internal static DocumentFragment ParseFragment(Element context, String html)
    {
        var root = (Element)context.ParseSubtree(html);
        var fragment = new DocumentFragment(root.Owner!);
        fragment.Append(root.ChildNodes.ToArray());
        return fragment;
    }

    private void ReplaceChildrenWith(DocumentFragment fragment)
    {
        if (this is IHtmlTemplateElement template)
        {
            ((DocumentFragment)template.Content).ReplaceChildren(fragment);
        }
        else
        {
            ReplaceChildren(fragment);
        }
    }

    /// <summary>
    /// The body element that stands as context where the parent is no element.
    /// </summary>
    private Element CreateBody() => (Element)Owner!.CreateElement("body");
}
