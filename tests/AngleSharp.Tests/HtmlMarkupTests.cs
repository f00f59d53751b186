/*
 * Checks the markup round trip: setting InnerHtml parses a fragment into elements of the right
 * kind and namespace, and reading InnerHtml or OuterHtml writes them back out. The insert-adjacent
 * and OuterHtml setters must put the parsed nodes in the right place around the element. The first
 * test also checks that a custom element found while parsing is built through the registered host.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Stubs;
using AngleSharp.Svg.Dom;
using Xunit;

public class HtmlMarkupTests
{
    [Fact]
    public void InnerHtmlIsParsedAndReadBack()
    {
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        window.CustomElements().Define("my-el", new RecordingElementHost.Constructor());
        var div = (Element)window.Document.CreateElement("div");

        div.InnerHtml = "<p title='a&amp;\"b'>x &lt; y<br></p><svg viewBox=\"0 0 1 1\"><foreignObject><i>z</i></foreignObject></svg><my-el></my-el>";

        // Attributes come back double-quoted with & and " escaped. In text, < is escaped, and the
        // void br gets no end tag.
        Assert.Equal("<p title=\"a&amp;&quot;b\">x &lt; y<br></p><svg viewBox=\"0 0 1 1\"><foreignObject><i>z</i></foreignObject></svg><my-el></my-el>", div.InnerHtml);
        Assert.IsType<SvgSvgElement>(div.Children[1]);
        // The child of foreignObject goes back into the HTML namespace.
        Assert.Equal(NamespaceNames.HtmlUri, div.Children[1].FirstElementChild!.FirstElementChild!.NamespaceUri);
        Assert.Equal(new[] { "construct my-el" }, host.Calls);
    }

    [Fact]
    public void OuterHtmlAndInsertAdjacentHtmlPlaceTheParsedNodes()
    {
        var div = (Element)new BrowsingContext().Window.Document.CreateElement("div");
        div.InnerHtml = "<p>a</p>";
        var p = (Element)div.FirstElementChild!;

        p.Insert(AdjacentPosition.AfterBegin, "<b>y</b>");
        p.Insert(AdjacentPosition.AfterEnd, "<i>z</i>");
        // An out-of-range position fails with a Syntax error and leaves the markup unchanged.
        var error = Assert.Throws<DomException>(() => p.Insert((AdjacentPosition)9, "x"));
        Assert.Equal("<p><b>y</b>a</p><i>z</i>", div.InnerHtml);
        // Setting OuterHtml replaces the p with the parsed em and the following text node.
        p.OuterHtml = "<em>1</em>2";

        Assert.Equal(DomError.Syntax, error.Code);
        Assert.Equal("<div><em>1</em>2<i>z</i></div>", div.OuterHtml);
    }
}
