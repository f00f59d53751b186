/*
 * Tests Document through HTML documents made by CreateHtmlDocument. The areas are the title
 * element, the body, origins, live element collections, tree walker and node iterator filtering,
 * import and adopt, CreateEvent names and Range. The range tests check boundary points as pairs of
 * node and offset after each step. Walk drains a traversal into a list of node names.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class DocumentTests
{
    /// <summary>
    /// CreateHtmlDocument gives html, head, title and body, with the title text set.
    /// </summary>
    private static IDocument CreateDocument(String title) =>
        new BrowsingContext().Window.Document.Implementation.CreateHtmlDocument(title);

    [Fact]
    public void TitleGoesThroughTheTitleElement()
    {
        var document = CreateDocument(" Hello \n  World ");
        var title = document.GetElementsByTagName("title")[0];

        // Reading the title strips whitespace at the ends and collapses inner runs: " Hello \n
        // World " reads "Hello World".
        Assert.Equal("Hello World", document.Title);
        document.Title = "Next";
        Assert.Equal("Next", title.TextContent);

        title.Parent!.RemoveChild(title);
        // With no title element left, setting the title creates one inside head.
        document.Title = "New";
        Assert.Equal("head", document.GetElementsByTagName("title")[0].Parent!.NodeName.ToLowerInvariant());
        Assert.Equal("New", document.Title);

        var empty = new BrowsingContext().Window.Document;
        // This document has no document element, so setting the title does nothing and reading
        // gives "".
        empty.Title = "Nowhere";
        Assert.Equal(String.Empty, empty.Title);
        empty.DocumentUri = "https://example.test/a";
        // The created document has the opaque origin "null"; the other takes its scheme and host
        // from its address.
        Assert.Equal(("null", "https://example.test"), (document.Origin, empty.Origin));
    }

    [Fact]
    public void BodyIsTheBodyChildOfTheHtmlElement()
    {
        var document = CreateDocument("t");
        var body = document.Body!;
        var next = document.CreateElement("body");

        Assert.Equal("body", body.LocalName);
        // With nothing focused, the active element is the body.
        Assert.Same(body, document.ActiveElement);
        // Setting Body replaces the old body, which ends with no parent; a div is neither body nor
        // frameset, so it is refused with HierarchyRequest.
        document.Body = (IHtmlElement)next;
        Assert.Same(next, document.Body);
        Assert.Null(body.Parent);
        Assert.Equal(DomError.HierarchyRequest,
            Assert.Throws<DomException>(() => document.Body = (IHtmlElement)document.CreateElement("div")).Code);
    }

    [Fact]
    public void ElementCollectionsAreLive()
    {
        var document = CreateDocument("t");
        // Both collections are live. "DIV" matches the lowercase div in an HTML document, and "a
        // b" matches elements with both classes in any order.
        var divs = document.GetElementsByTagName("DIV");
        var marked = document.GetElementsByClassName("a b");
        var div = document.CreateElement("div");

        Assert.Equal(0, divs.Length);
        document.GetElementsByTagName("body")[0].AppendChild(div);
        div.SetAttribute("class", "b x a");
        Assert.Same(div, divs[0]);
        Assert.Same(div, marked[0]);
        // "*" counts html, head, title, body and the new div, which makes 5.
        Assert.Equal(5, document.GetElementsByTagName("*").Length);
        div.Parent!.RemoveChild(div);
        Assert.Equal(0, divs.Length);
    }

    [Fact]
    public void TreeWalkerSkipsRejectedSubtreesAndNodeIteratorDoesNot()
    {
        var document = CreateDocument("t");
        var root = document.CreateElement("div");
        var span = root.AppendChild(document.CreateElement("span"));
        span.AppendChild(document.CreateElement("em"));
        root.AppendChild(document.CreateTextNode("text"));
        root.AppendChild(document.CreateElement("p"));
        // Reject works differently for each: the walker skips the span with its whole subtree, so
        // em is lost, while the iterator skips only the span itself. The walker never returns its
        // root from ToNext, so it gives only P; the iterator gives DIV, EM, P. The text node is
        // excluded by FilterSettings.Element.
        NodeFilter filter = node => node.NodeName == "SPAN" ? FilterResult.Reject : FilterResult.Accept;

        var walker = document.CreateTreeWalker(root, FilterSettings.Element, filter);
        var iterator = document.CreateNodeIterator(root, FilterSettings.Element, filter);
        var walked = Walk(() => walker.ToNext());
        var iterated = Walk(() => iterator.Next());

        Assert.Equal(new[] { "P" }, walked);
        Assert.Equal(new[] { "DIV", "EM", "P" }, iterated);
        // After the end is reached, the first Previous returns P again and the next returns EM.
        Assert.Equal("P", iterator.Previous()!.NodeName);
        Assert.Equal("EM", iterator.Previous()!.NodeName);
        Assert.Equal("P", walker.Current.NodeName);
        // The root bounds the walker: from P its parent is the root, and from the root ToParent is
        // null.
        Assert.Same(root, walker.ToParent());
        Assert.Null(walker.ToParent());
    }

    [Fact]
    public void ImportCopiesAndAdoptMoves()
    {
        var document = CreateDocument("t");
        var other = CreateDocument("o");
        var otherBody = other.GetElementsByTagName("body")[0];
        var element = otherBody.AppendChild(other.CreateElement("div"));
        element.AppendChild(other.CreateTextNode("x"));

        // Import makes a deep copy owned by this document and leaves the original in place.
        var copy = document.Import(element);
        Assert.Same(document, copy.Owner);
        Assert.Equal("x", copy.TextContent);
        Assert.Same(otherBody, element.Parent);

        // Adopt moves the node itself: it leaves its parent, and the node and its descendants take
        // the new owner. A document cannot be adopted.
        Assert.Same(element, document.Adopt(element));
        Assert.Same(document, element.Owner);
        Assert.Same(document, element.FirstChild!.Owner);
        Assert.Null(element.Parent);
        Assert.Equal(DomError.NotSupported, Assert.Throws<DomException>(() => document.Adopt(other)).Code);
    }

    /// <summary>
    /// Names match without regard to case, HTMLEvents and MouseEvents are accepted as well, and
    /// WheelEvent is not supported; each created event has an empty type.
    /// </summary>
    [Theory]
    [InlineData("Event", typeof(Event))]
    [InlineData("htmlevents", typeof(Event))]
    [InlineData("CUSTOMEVENT", typeof(CustomEvent))]
    [InlineData("MouseEvents", typeof(MouseEvent))]
    [InlineData("UIEvent", typeof(UiEvent))]
    [InlineData("WheelEvent", null)]
    public void CreateEventTakesTheInterfaceNames(String name, Type? type)
    {
        var document = CreateDocument("t");

        if (type is null)
        {
            Assert.Equal(DomError.NotSupported, Assert.Throws<DomException>(() => document.CreateEvent(name)).Code);
        }
        else
        {
            var ev = document.CreateEvent(name);
            Assert.Equal(type, ev.GetType());
            Assert.Equal(String.Empty, ev.Type);
        }
    }

    [Fact]
    public void RangeKeepsItsStartBeforeItsEnd()
    {
        var document = CreateDocument("t");
        var body = document.GetElementsByTagName("body")[0];
        var first = body.AppendChild(document.CreateElement("p"));
        var text = first.AppendChild(document.CreateTextNode("abcdef"));
        var second = body.AppendChild(document.CreateElement("p"));
        var range = document.CreateRange();

        // The start is offset 2 in "abcdef", and the end is after the second p, at body offset 2.
        // The second p is empty, so the text is "cdef". The point at offset 1 lies before the
        // start, so CompareTo gives -1.
        range.StartWith(text, 2);
        range.EndAfter(second);
        Assert.False(range.IsCollapsed);
        Assert.Same(body, range.CommonAncestor);
        Assert.Equal("cdef", range.ToString());
        Assert.True(range.Intersects(first));
        Assert.Equal(-1, range.CompareTo(text, 1));

        // The new end comes before the start, so the range collapses to it, and both points become
        // text offset 1.
        range.EndWith(text, 1);
        Assert.True(range.IsCollapsed);
        Assert.Same(text, range.Head);
        Assert.Equal(1, range.Start);

        range.Select(second);
        // Select(second) spans body 1 to 2, and collapsing to the start leaves both points at body
        // 1.
        range.Collapse(true);
        Assert.Same(body, range.Tail);
        Assert.Equal(1, range.End);
        // "abcdef" has length 6, so offset 7 throws IndexSize.
        Assert.Equal(DomError.IndexSize, Assert.Throws<DomException>(() => range.StartWith(text, 7)).Code);
    }

    [Fact]
    public void RangeExtractsClonesInsertsAndSurrounds()
    {
        var document = CreateDocument("t");
        var body = document.GetElementsByTagName("body")[0];
        var first = body.AppendChild(document.CreateElement("p"));
        var text = first.AppendChild(document.CreateTextNode("abcdef"));
        var second = body.AppendChild(document.CreateElement("p"));
        var last = second.AppendChild(document.CreateTextNode("ghi"));
        var range = document.CreateRange();
        // The range runs from after "ab" to after "g". CopyContent is taken before ExtractContent,
        // so it can be compared with what is extracted.
        range.StartWith(text, 2);
        range.EndWith(last, 1);

        var copy = range.CopyContent();
        var extracted = range.ExtractContent();
        // Both p elements are only partly selected, so the fragment holds clones with the selected
        // text, "cdef" and "g". The originals keep "ab" and "hi", and the range collapses to body
        // offset 1, between them.
        Assert.Equal(["P", "P"], extracted.ChildNodes.Select(m => m.NodeName));
        Assert.True(copy.Equals(extracted));
        Assert.Equal(("cdefg", "ab", "hi"), (extracted.TextContent, first.TextContent, second.TextContent));
        Assert.Equal((body, 1, true), (range.Head, range.Start, range.IsCollapsed));

        range.StartWith(text, 1);
        range.Collapse(true);
        // Inserting at offset 1 splits "ab" into "a" and "b" and puts B between them; the
        // collapsed range's end moves to after B, which is first offset 2.
        range.Insert(document.CreateElement("b"));
        Assert.Equal(["a", "B", "b"], first.ChildNodes.Select(m => m.NodeValue ?? m.NodeName));
        Assert.Equal((first, 2), (range.Tail, range.End));

        range.EndWith(last, 1);
        // The range partly selects the first p, which is not text, so Surround throws
        // InvalidState.
        Assert.Equal(DomError.InvalidState, Assert.Throws<DomException>(() => range.Surround(document.CreateElement("i"))).Code);
    }

    [Fact]
    public void RangeInsertMovesItsEndPastTheSplitAndTheNode()
    {
        var document = CreateDocument("t");
        var p = document.Body!.AppendChild(document.CreateElement("p"));
        var text = p.AppendChild(document.CreateTextNode("abc"));
        var range = document.CreateRange();
        range.StartWith(text, 1);
        range.EndWith(p, 1);

        var x = document.CreateElement("x");
        // The split of "abc" adds one child, and x adds another, so the end at p offset 1 moves to
        // p offset 3. The start stays at the end of "a", so the text is "bc".
        range.Insert(x);
        Assert.Equal((text, 1, p, 3), (range.Head, range.Start, range.Tail, range.End));
        Assert.Equal("bc", range.ToString());

        range.Select(x);
        // x is inserted where it already is, so the range ends at p 1 to 2 again.
        range.Insert(x);
        Assert.Equal((p, 1, p, 2), (range.Head, range.Start, range.Tail, range.End));
    }

    /// <summary>
    /// Calls next until it gives null and collects each node name in order.
    /// </summary>
    private static List<String> Walk(Func<INode?> next)
    {
        var names = new List<String>();

        for (var node = next(); node is not null; node = next())
        {
            names.Add(node.NodeName);
        }

        return names;
    }
}
