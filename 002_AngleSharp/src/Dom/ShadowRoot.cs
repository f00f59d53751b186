namespace AngleSharp.Dom;

using AngleSharp.Html;
using System;

/// <summary>
/// The root of a shadow tree that an element hosts.
/// </summary>
public sealed partial class ShadowRoot : DocumentFragment, IShadowRoot
{
    private StyleSheetList? _styleSheets;

    /// <summary>
    /// Creates the shadow root of the host.
    /// </summary>
    /// <param name="host">The element that hosts the shadow tree.</param>
    /// <param name="mode">The mode of the shadow root.</param>
    internal ShadowRoot(Element host, ShadowRootMode mode)
        : base(host.Owner!)
    {
        Host = host;
        Mode = mode;
    }

    /// <summary>
    /// Gets the element that hosts the shadow tree.
    /// </summary>
    public Element Host { get; }

    IElement? IShadowRoot.Host => Host;

    /// <inheritdoc />
    public ShadowRootMode Mode { get; }

    /// <summary>
    /// Gets the live list of the sheets of the style and link elements in the shadow tree, in
    /// tree order.
    /// </summary>
    public IStyleSheetList StyleSheets => _styleSheets ??= new StyleSheetList(this);

    /// <summary>
    /// Gets the focused element of the document, retargeted against the shadow tree: the
    /// element itself if it is in this tree, the host in this tree of its shadow tree, if any.
    /// </summary>
    public IElement? ActiveElement
    {
        get
        {
            INode? node = (Owner as IDocument)?.ActiveElement;

            while (node is not null)
            {
                var root = node.GetRoot();

                if (root == this)
                {
                    return node as IElement;
                }

                node = (root as ShadowRoot)?.Host;
            }

            return null;
        }
    }

    /// <summary>
    /// Gets the HTML serialization of the children, or replaces them by the HTML parsed in the
    /// context of the host.
    /// </summary>
    public String InnerHtml
    {
        get => HtmlSerializer.SerializeChildren(this);
        set => ReplaceChildren(Element.ParseFragment(Host, value));
    }

    /// <summary>
    /// Replaces the children by the HTML parsed in the context of the host.
    /// </summary>
    public void SetHtmlUnsafe(String html) => InnerHtml = html;
}
