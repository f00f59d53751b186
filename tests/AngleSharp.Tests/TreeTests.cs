/*
 * Checks tree mutation in several ways. Insertion moves nodes that already have a place, and
 * inserting a fragment moves its children out of it. Replacement returns the old node, and invalid
 * moves raise DOM exceptions without changing the tree. Further tests cover text content,
 * splitting and normalizing text nodes, document position flags (including those for attribute
 * nodes), and collections that follow later changes. The last test checks that attribute changes
 * made through Attr and the NamedNodeMap reach a custom element's attributeChangedCallback,
 * recorded by a stub host.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Stubs;
using System;
using System.Linq;
using Xunit;

public class TreeTests
{
    /// <summary>
    /// Renders each child as its local name if it is an element and as its text content otherwise,
    /// so the order can be checked as one string.
    /// </summary>
    private static String Names(INode parent) =>
        String.Join(" ", parent.ChildNodes.Select(m => m is IElement element ? element.LocalName : m.TextContent));

    [Fact]
    public void InsertBeforeAndReplaceChildKeepTheOrderAndTheRules()
    {
        var document = new BrowsingContext().Window.Document;
        var parent = document.CreateElement("div");
        var a = parent.AppendChild(document.CreateElement("a"));
        var b = parent.AppendChild(document.CreateElement("b"));
        var fragment = new DocumentFragment(document);
        fragment.Append(document.CreateElement("i"), document.CreateTextNode("t"));

        // Worked order: "a b" becomes "a c b". Moving b before a removes b from its old place,
        // which gives "b a c". Inserting the fragment before a gives "b i t a c".
        parent.InsertBefore(document.CreateElement("c"), b);
        parent.InsertBefore(b, a);
        parent.InsertBefore(fragment, a);
        Assert.Equal("b i t a c", Names(parent));
        Assert.Equal(0, fragment.ChildNodes.Length);

        // ReplaceChild returns the node it removed, which is left with no parent.
        Assert.Same(a, parent.ReplaceChild(document.CreateElement("u"), a));
        // b is moved from the front to replace c, so the order becomes "i t u b".
        parent.ReplaceChild(b, parent.LastChild!);
        Assert.Equal("i t u b", Names(parent));
        Assert.Null(a.Parent);

        var child = parent.FirstChild!;
        // Appending an ancestor into one of its own descendants would create a cycle.
        Assert.Equal(DomError.HierarchyRequest, Assert.Throws<DomException>(() => child.AppendChild(parent)).Code);
        // a is no longer a child of parent, so it cannot serve as the reference node.
        Assert.Equal(DomError.NotFound, Assert.Throws<DomException>(() => parent.InsertBefore(document.CreateElement("p"), a)).Code);
        Assert.Equal(DomError.NotFound, Assert.Throws<DomException>(() => parent.ReplaceChild(document.CreateElement("p"), a)).Code);
        // A document may not take a text child, and once it has an element child it may not take a
        // second one.
        Assert.Equal(DomError.HierarchyRequest, Assert.Throws<DomException>(() => document.AppendChild(document.CreateTextNode("x"))).Code);
        document.AppendChild(parent);
        Assert.Equal(DomError.HierarchyRequest, Assert.Throws<DomException>(() => document.AppendChild(a)).Code);
        // The failed calls have left the children as they were.
        Assert.Equal("i t u b", Names(parent));
    }

    [Fact]
    public void TextContentNormalizeAndSplitWorkOnTextNodes()
    {
        var document = new BrowsingContext().Window.Document;
        var element = document.CreateElement("div");
        // The comment's data is left out of TextContent, so only the text node and the span's text
        // give "ab".
        element.Append(document.CreateTextNode("a"), new Comment(document, "c"), document.CreateElement("span"));
        element.LastElementChild!.TextContent = "b";
        Assert.Equal("ab", element.TextContent);

        // Assigning TextContent replaces all children with one text node.
        element.TextContent = "xyz";
        var text = (IText)element.FirstChild!;
        Assert.Equal(1, element.ChildNodes.Length);
        // Split(1) leaves "x" in the original node and moves "yz" to a new node. Text joins the
        // adjacent text nodes into "xyz", and the appended empty node makes three children.
        var second = text.Split(1);
        element.AppendChild(document.CreateTextNode(""));
        Assert.Equal(("x", "yz", "xyz", 3), (text.Data, second.Data, second.Text, element.ChildNodes.Length));

        // Normalize merges adjacent text into the first node and drops the empty one.
        element.Normalize();
        Assert.Equal(1, element.ChildNodes.Length);
        Assert.Equal("xyz", text.Data);
        // An empty string leaves no child at all, not an empty text node.
        element.TextContent = "";
        Assert.False(element.HasChildNodes);
    }

    [Fact]
    public void CompareDocumentPositionFollowsTheTree()
    {
        var document = new BrowsingContext().Window.Document;
        var parent = document.CreateElement("div");
        var first = parent.AppendChild(document.CreateElement("p"));
        var second = parent.AppendChild(document.CreateElement("p"));
        var inner = second.AppendChild(document.CreateTextNode("t"));
        parent.SetAttribute("id", "x");
        var attr = parent.GetAttributeNode("id")!;

        // Each flag describes the argument relative to the node called on. inner lies inside the
        // second p, after first.
        Assert.Equal(DocumentPositions.Same, first.CompareDocumentPosition(first));
        Assert.Equal(DocumentPositions.Following, first.CompareDocumentPosition(inner));
        Assert.Equal(DocumentPositions.Preceding, inner.CompareDocumentPosition(first));
        Assert.Equal(DocumentPositions.ContainedBy | DocumentPositions.Following, parent.CompareDocumentPosition(inner));
        Assert.Equal(DocumentPositions.Contains | DocumentPositions.Preceding, inner.CompareDocumentPosition(parent));
        // An attribute counts as contained by its owner element.
        Assert.Equal(DocumentPositions.ContainedBy | DocumentPositions.Following, parent.CompareDocumentPosition(attr));
        // The attribute is placed at its owner element, before the element's children, so first
        // follows it.
        Assert.Equal(DocumentPositions.Following, attr.CompareDocumentPosition(first));
        // Only the Disconnected bit is checked, because the other bits for unrelated trees are not
        // asserted.
        Assert.True(first.CompareDocumentPosition(document.CreateElement("p")).HasFlag(DocumentPositions.Disconnected));
        Assert.True(parent.Contains(inner) && !inner.Contains(parent));
    }

    [Fact]
    public void CollectionsAreLive()
    {
        var document = new BrowsingContext().Window.Document;
        var parent = document.CreateElement("div");
        // All three collections are taken before any child exists and must reflect later changes.
        var children = parent.Children;
        // Upper-case "P" still finds the lower-case p elements.
        var paragraphs = parent.GetElementsByTagName("P");
        // An element must carry both classes, in any order, to be included.
        var marked = parent.GetElementsByClassName("a b");
        var first = parent.AppendChild(document.CreateElement("p"));
        var span = (IElement)parent.AppendChild(document.CreateElement("span"));
        var nested = (IElement)span.AppendChild(document.CreateElement("p"));
        nested.ClassList.Add("b", "a");
        nested.SetAttribute("name", "n");

        // Children counts only the direct children (p and span). The tag collection includes the
        // nested p, and only the nested p carries both classes.
        Assert.Equal((2, 2, 1), (children.Length, paragraphs.Length, marked.Length));
        // The string indexer finds an element by its name attribute.
        Assert.Same(nested, paragraphs["n"]);
        // An index past the end gives null rather than throwing.
        Assert.Null(children[2]);

        nested.ClassList.Remove("a");
        parent.RemoveChild(first);
        // Dropping class "a" removes nested from the class collection, and removing first removes
        // a child and a paragraph.
        Assert.Equal((1, 1, 0), (children.Length, paragraphs.Length, marked.Length));
        Assert.Same(span, children[0]);
    }

    [Fact]
    public void AttributeChangesThroughAttrAndNamedNodeMapReachTheRegistry()
    {
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        var document = window.Document;
        // The expected calls below name only "title" and "lang".
        window.CustomElements().Define("my-el", new RecordingElementHost.Constructor("title", "lang"));
        var element = document.CreateElement("my-el");
        var other = document.CreateElement("div");
        // Clears the calls made while defining and creating elements, so only the attribute
        // changes below are compared.
        host.Calls.Clear();

        element.SetAttribute("title", "a");
        // Setting Value on the Attr reports the same kind of change as SetAttribute, from "a" to
        // "b".
        element.GetAttributeNode("title")!.Value = "b";
        var lang = document.CreateElement("div");
        lang.SetAttribute("lang", "en");
        // The attribute belongs to a plain div, so removing it records no call.
        var attr = lang.Attributes.RemoveNamedItem("lang");
        // SetNamedItem returns null because the element had no lang attribute to replace.
        Assert.Null(element.Attributes.SetNamedItem(attr));
        // The Attr now belongs to element, so another element cannot take it, and no call is
        // recorded.
        Assert.Equal(DomError.InUse, Assert.Throws<DomException>(() => other.Attributes.SetNamedItem(attr)).Code);
        // Removal is reported with null as the new value.
        element.Attributes.RemoveNamedItem("title");

        Assert.Same(element, attr.OwnerElement);
        Assert.Equal(new[] { "lang" }, element.GetAttributeNames());
        Assert.Equal(new[]
        {
            "attributeChangedCallback my-el title null a null", "attributeChangedCallback my-el title a b null",
            "attributeChangedCallback my-el lang null en null", "attributeChangedCallback my-el title b null null",
        }, host.Calls);
    }
}
