/*
 * Checks the script-facing DOM members that CoreDom registers, calling them by their DOM names
 * through a RecordingRegistry rather than through C# APIs. The first test covers matches, closest,
 * querySelector and querySelectorAll with a CssSelectorParser given to the browsing context,
 * including shadow roots, fragments and a syntax error. The second test drives the style sheet set
 * members of DocumentStyle over titled style elements.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Parser;
using AngleSharp.Dom;
using AngleSharp.Scripting;
using AngleSharp.Stubs;
using System.Linq;
using Xunit;

public class SelectorQueryTests
{
    /// <summary>
    /// Each call builds a new registry, so the member tables are rebuilt per test and are not
    /// shared.
    /// </summary>
    private static RecordingRegistry Registered()
    {
        var registry = new RecordingRegistry();
        CoreDom.Register(registry);
        return registry;
    }

    [Fact]
    public void MatchesClosestAndQueriesUseTheContextsSelectorParser()
    {
        var types = Registered().Types;
        var document = new BrowsingContext(new CssSelectorParser()).Window.Document;
        var html = document.AppendChild(document.CreateElement("html"));
        var ul = (IElement)html.AppendChild(document.CreateElement("ul"));
        var items = Enumerable.Range(0, 3).Select(_ => (IElement)ul.AppendChild(document.CreateElement("li"))).ToArray();
        var shadow = ((IElement)html.AppendChild(document.CreateElement("div"))).AttachShadow();
        var inShadow = shadow.AppendChild(document.CreateElement("li"));
        var fragment = document.CreateDocumentFragment();
        var inFragment = fragment.AppendChild(document.CreateElement("li"));
        var query = types["ParentNode"]["querySelector"];
        var queryAll = types["ParentNode"]["querySelectorAll"];

        Assert.Equal(true, types["Element"]["matches"].Call(items[0], "ul > li"));
        // In matches the scope is the element itself, so :scope > li needs an li that is a child
        // of that li, and none exists.
        Assert.Equal(false, types["Element"]["matches"].Call(items[0], ":scope > li"));
        Assert.Same(ul, types["Element"]["closest"].Call(items[2], "ul"));
        // closest tests the starting element first, so an li asking for li returns itself.
        Assert.Same(items[2], types["Element"]["closest"].Call(items[2], "li"));
        Assert.Same(items[1], query.Call(document, "li:nth-child(2)"));
        // Called on the document, :scope resolves here so that the html root's child ul matches.
        Assert.Same(ul, query.Call(document, ":scope > ul"));
        // On ul, :scope is ul, so all three list items come back in document order.
        Assert.Equal<INode>(items, (INodeList)queryAll.Call(ul, ":scope > li")!);
        // Queries on a shadow root and on a fragment search only inside them, each finding just
        // the li it holds.
        Assert.Equal([inShadow], (INodeList)queryAll.Call(shadow, "li")!);
        Assert.Equal([inFragment], (INodeList)queryAll.Call(fragment, "li")!);
        // Invalid selector text in a query throws a DomException with the Syntax code, not a null
        // result.
        Assert.Equal(DomError.Syntax, Assert.Throws<DomException>(() => query.Call(document, "li >")).Code);
    }

    [Fact]
    public void StyleSheetSetsEnableTheTitledSheets()
    {
        var style = Registered().Types["DocumentStyle"];
        var document = new BrowsingContext(new CssStyleSheetProvider()).Window.Document;
        var head = document.AppendChild(document.CreateElement("html")).AppendChild(document.CreateElement("head"));

        // Two style elements with the same rule but different titles form two named sheet sets, a
        // and b.
        foreach (var title in new[] { "a", "b" })
        {
            var element = (IElement)head.AppendChild(document.CreateElement("style"));
            element.SetAttribute("title", title);
            element.TextContent = "p { color: red }";
        }

        var sheets = (IStyleSheetList)style["styleSheets"].Get!(document)!;
        Assert.Equal(2, sheets.Length);
        // No set has been chosen yet, so the selected set reads as null.
        Assert.Null(style["selectedStyleSheetSet"].Get!(document));
        // Enabling set b disables every sheet whose title differs, here sheet a.
        style["enableStyleSheetsForSet"].Call(document, "b");
        Assert.True(sheets[0]!.IsDisabled);
        Assert.False(sheets[1]!.IsDisabled);
        // Assigning the selected set works like enabling it and flips the two sheets, and
        // lastStyleSheetSet then records a.
        style["selectedStyleSheetSet"].Set!(document, "a");
        Assert.Equal([false, true], new[] { sheets[0]!.IsDisabled, sheets[1]!.IsDisabled });
        Assert.Equal("a", style["lastStyleSheetSet"].Get!(document));
        // A style element in the SVG namespace also adds a sheet, raising the count from 2 to 3.
        head.AppendChild(document.CreateElement(NamespaceNames.SvgUri, "style")).TextContent = "p { color: red }";
        Assert.Equal(3, ((IStyleSheetList)style["styleSheets"].Get!(document)!).Length);
    }
}
