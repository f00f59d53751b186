/*
 * Tests the custom element registry reached through window.CustomElements(), with a
 * RecordingElementHost that logs each construction and lifecycle callback in order. The tests
 * cover upgrades at Define and by Upgrade, the attribute callbacks, customized built-ins made with
 * Is, rejected definitions, adoption across documents and template contents. Each assertion
 * compares the host's whole call log, so the order of steps in each test matters.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Stubs;
using AngleSharp.Svg.Dom;
using System;
using System.Threading.Tasks;
using Xunit;

public class CustomElementTests
{
    [Fact]
    public async Task DefineUpgradesTheTreeAndCallsBack()
    {
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        var document = window.Document;
        var registry = window.CustomElements();
        // early is connected before the definition exists, and detached sits under a div that is
        // not in the document; both are created before Define.
        var early = (Element)document.AppendChild(document.CreateElement("my-el"));
        var holder = (Element)document.CreateElement("div");
        var detached = holder.AppendChild(document.CreateElement("my-el"));
        var constructor = new RecordingElementHost.Constructor("title");
        // WhenDefined stays pending until Define, then completes with the constructor.
        var defined = registry.WhenDefined("my-el");

        Assert.False(defined.IsCompleted);
        // Define upgrades the connected early element, which gives construct and
        // connectedCallback. The constructor observes only "title", so the later "lang" change is
        // not logged.
        registry.Define("my-el", constructor);
        early.SetAttribute("title", "a");
        early.SetAttribute("lang", "en");
        document.RemoveChild(early);
        // Upgrade(holder) constructs the detached element without a connectedCallback, and
        // removing it from the div logs no disconnection; the CreateElement after Define gives the
        // last construct.
        registry.Upgrade(holder);
        holder.RemoveChild(detached);
        document.CreateElement("my-el");

        Assert.Same(constructor, await defined);
        Assert.Same(constructor, registry.Get("my-el"));
        Assert.Equal("my-el", registry.GetName(constructor));
        Assert.Equal(new[]
        {
            "construct my-el", "connectedCallback my-el", "attributeChangedCallback my-el title null a null",
            "disconnectedCallback my-el", "construct my-el", "construct my-el",
        }, host.Calls);
    }

    [Fact]
    public void SvgNamesKeepTheirCaseAndUpgradeReportsAttributesInTheirOrder()
    {
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        var document = window.Document;
        // In the SVG namespace the name keeps its case, and "CIRCLE" is not the circle interface,
        // because SVG names are case-sensitive.
        var circle = document.CreateElement(NamespaceNames.SvgUri, "CIRCLE");
        var element = document.CreateElement("x-el");
        element.SetAttribute("a", "1");
        element.SetAttribute("b", "2");
        element.SetAttribute("urn:n", "n:c", "3");

        // The observed attributes are listed as c, b, a, but the upgrade reports them in the order
        // the element holds them: a, b, then c, with its namespace last.
        window.CustomElements().Define("x-el", new RecordingElementHost.Constructor("c", "b", "a"));
        window.CustomElements().Upgrade(element);

        Assert.Equal(("CIRCLE", false), (circle.LocalName, circle is ISvgCircleElement));
        Assert.Equal("foreignobject", document.CreateElement(NamespaceNames.SvgUri, "foreignobject").LocalName);
        Assert.Equal(new[]
        {
            "construct x-el", "attributeChangedCallback x-el a null 1 null", "attributeChangedCallback x-el b null 2 null",
            "attributeChangedCallback x-el c null 3 urn:n",
        }, host.Calls);
    }

    [Fact]
    public void CreateElementWithIsUpgradesACustomizedBuiltIn()
    {
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        var document = window.Document;
        var early = (Element)document.CreateElement("button");
        // The is attribute is only set after creation, yet the connected button is still upgraded
        // when Define runs.
        early.SetAttribute("is", "fancy-button");
        document.AppendChild(early);
        var options = new ElementDefinitionOptions { Extends = "button" };

        window.CustomElements().Define("fancy-button", new RecordingElementHost.Constructor(), options);
        var button = document.CreateElement("button", new ElementCreationOptions { Is = "fancy-button" });
        document.CreateElement("div", new ElementCreationOptions { Is = "fancy-button" });

        Assert.Equal("button", button.LocalName);
        // Define's upgrade of the connected early button gives the first construct and the
        // callback logged as "button". The createElement with Is gives the second construct. The
        // div gets nothing because the definition extends button.
        Assert.Equal(new[] { "construct fancy-button", "connectedCallback button", "construct fancy-button" }, host.Calls);
    }

    [Theory]
    [InlineData("myel", null, DomError.Syntax)]
    [InlineData("my-el", null, DomError.NotSupported)]
    [InlineData("x-el", "blink", DomError.NotSupported)]
    [InlineData("x-el", "y-el", DomError.NotSupported)]
    public void DefineRejects(String name, String? extends, DomError error)
    {
        var registry = new BrowsingContext(new RecordingElementHost()).Window.CustomElements();
        // "my-el" is defined first so that the duplicate case fails.
        registry.Define("my-el", new RecordingElementHost.Constructor());

        var exception = Assert.Throws<DomException>(() =>
            registry.Define(name, new RecordingElementHost.Constructor(), new ElementDefinitionOptions { Extends = extends }));

        Assert.Equal(error, exception.Code);
    }

    [Fact]
    public void AdoptionCallsBackThroughTheDefiningRegistry()
    {
        var host = new RecordingElementHost();
        var first = new BrowsingContext(host).Window;
        var second = new BrowsingContext(host).Window.Document;
        first.CustomElements().Define("my-el", new RecordingElementHost.Constructor());
        var element = (Element)first.Document.AppendChild(first.Document.CreateElement("my-el"));

        // Appending into another document adopts the element: it is disconnected, adopted from the
        // old document to the new one, then connected. The callbacks come from the first registry,
        // even though the second window defines nothing.
        second.AppendChild(element);

        Assert.Same(second, element.Owner);
        Assert.Equal(new[]
        {
            "construct my-el", "connectedCallback my-el", "disconnectedCallback my-el",
            "adoptedCallback my-el document document", "connectedCallback my-el",
        }, host.Calls);
    }

    [Fact]
    public void TemplateContentsAreMadeAndAdoptedByAnInertDocument()
    {
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        var second = new BrowsingContext(host).Window.Document;
        window.CustomElements().Define("my-el", new RecordingElementHost.Constructor());
        var div = window.Document.CreateElement("div");

        // Template contents live in a separate inert document, so the my-el inside is never
        // constructed, neither from parsing, nor from setting the template's InnerHtml, nor on
        // adoption. That is why the log stays empty.
        div.InnerHtml = "<template><my-el></my-el></template>";
        var template = (IHtmlTemplateElement)div.FirstElementChild!;
        template.InnerHtml = "<my-el></my-el>";
        second.Adopt(div);

        Assert.Empty(host.Calls);
        // After adoption, the template contents belong to the same inert document that backs the
        // new templates of the second document, not to the second document itself.
        Assert.Same(((IHtmlTemplateElement)second.CreateElement("template")).Content.Owner, template.Content.Owner);
        Assert.NotSame(second, template.Content.Owner);
    }
}
