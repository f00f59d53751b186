/*
 * Tests CoreDom.Register through a RecordingRegistry, which keeps each declared interface by name
 * with its CLR types, members, constants and constructors. Most tests register into a fresh
 * registry and then call recorded members on real DOM objects, passing the target object as the
 * first argument. They check reflection and that errors surface as DomException. The last test
 * checks that DomRegistrations.Combine runs CoreDom.Register before the other registrations.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using AngleSharp.Scripting;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using Xunit;

public class CoreDomTests
{
    /// <summary>
    /// A new registry for each test, so no test sees the registrations of another.
    /// </summary>
    private static RecordingRegistry Registered()
    {
        var registry = new RecordingRegistry();
        CoreDom.Register(registry);
        return registry;
    }

    [Fact]
    public void RegisterDeclaresTheCoreAndMergesRepeatedNames()
    {
        var types = Registered().Types;

        foreach (var name in new[] { "Node", "Element", "Document", "Window", "EventTarget", "HTMLCollection", "CustomElementRegistry" })
        {
            // These names are declared as interfaces, not mixins, while ChildNode is a mixin.
            Assert.False(types[name].IsMixin, name);
        }

        Assert.True(types["ChildNode"].IsMixin);
        Assert.Equal(1, types["Node"].Constants["ELEMENT_NODE"]);
        Assert.Contains("appendChild", types["Node"].Members.Keys);
        // Several CLR types can back one interface; EventTarget has exactly the interface and the
        // class, in that order.
        Assert.Equal(12, types["HTMLCollection"].ClrTypes.Count);
        Assert.Equal([typeof(IEventTarget), typeof(EventTarget)], types["EventTarget"].ClrTypes);
        // Declaring a name twice merges the overloads into one list: createElement has one taking
        // a name (index 0) and one also taking options (index 1).
        Assert.Equal(2, types["Document"].Members["createElement"].Count);
        Assert.Equal(2, types["EventTarget"].Members["addEventListener"].Count);
        Assert.Single(types["Element"].Members["setHTMLUnsafe"]);
    }

    [Fact]
    public void RecordedMembersWorkOnTheCore()
    {
        var types = Registered().Types;
        var host = new RecordingElementHost();
        var window = new BrowsingContext(host).Window;
        var document = window.Document;
        var createElement = types["Document"].Members["createElement"];
        // Call takes the target as its first argument; here it is the document that creates the
        // element.
        var element = createElement[0].Call(document, "div")!;

        types["Element"]["setAttribute"].Call(element, "title", "a");
        types["Element"]["toggleAttribute"].Call(element, "hidden");
        Assert.Equal("a", types["Element"]["getAttribute"].Call(element, "title"));
        Assert.True(((IElement)element).HasAttribute("hidden"));
        // Get is a getter delegate; isConnected turns true only after the element is appended
        // under the document.
        Assert.Equal(false, types["Node"]["isConnected"].Get!(element));
        types["Node"]["appendChild"].Call(document, element);
        Assert.Equal(true, types["Node"]["isConnected"].Get!(element));

        var registry = types["Window"]["customElements"].Get!(window)!;
        types["CustomElementRegistry"]["define"].Call(registry, "my-button", new RecordingElementHost.Constructor(), new ElementDefinitionOptions { Extends = "button" });
        // The second overload with Is "my-button" builds a button customized by the definition, so
        // the host records one construction and the result is an HTML element.
        var button = (Element)createElement[1].Call(document, "button", new ElementCreationOptions { Is = "my-button" })!;
        Assert.Equal(["construct my-button"], host.Calls);
        Assert.IsAssignableFrom<IHtmlElement>(button);

        var seen = new List<String>();
        DomEventHandler listener = (sender, ev) => seen.Add(ev.Type);
        // Constructors are called with a null target, and the init dictionary sets bubbles.
        var ev = types["Event"].Constructors[0].Call(null, "ping", new Dictionary<String, Object?> { ["bubbles"] = true })!;
        types["EventTarget"].Members["addEventListener"][0].Call(element, "ping", listener);
        types["EventTarget"]["dispatchEvent"].Call(element, ev);
        Assert.Equal(["ping"], seen);
        Assert.Equal(true, types["Event"]["bubbles"].Get!(ev));
        // A read-only attribute is recorded with a null setter.
        Assert.Null(types["Event"]["isTrusted"].Set);

        var url = types["URL"].Constructors[0].Call(null, "b?x=1", "https://example.org/a/")!;
        Assert.Equal("https://example.org/a/b?x=1", types["URL"]["href"].Get!(url));
    }

    [Fact]
    public void DomErrorsReadAsDomExceptions()
    {
        var types = Registered().Types;
        var document = new BrowsingContext().Window.Document;
        // A name containing a space is invalid, so createElement throws; the recorded members of
        // DOMException then report the name InvalidCharacterError and the legacy code 5.
        var error = Assert.Throws<DomException>(() => types["Document"].Members["createElement"][0].Call(document, "a b"));

        Assert.Equal("InvalidCharacterError", types["DOMException"]["name"].Get!(error));
        Assert.Equal(5, types["DOMException"]["code"].Get!(error));
    }

    [Fact]
    public void EntityAndNotationReadAsNodes()
    {
        var types = Registered().Types;
        var document = new BrowsingContext().Window.Document;
        var notation = new Notation(document, "gif");

        Assert.Equal(NodeType.Entity, types["Entity"]["nodeType"].Get!(new Entity(document, "amp")));
        Assert.Equal(NodeType.Notation, types["Notation"]["nodeType"].Get!(notation));
        Assert.Equal("gif", types["Notation"]["nodeName"].Get!(notation));
    }

    [Fact]
    public void ScriptMembersFollowTheStandards()
    {
        var types = Registered().Types;
        var document = new BrowsingContext().Window.Document;
        var create = types["Document"].Members["createElement"][0];
        var div = (IElement)create.Call(document, "div")!;
        div.AppendChild(document.CreateElement("span"));
        // Called without the deep flag, cloneNode and importNode copy only the element, so its
        // span child is left out.
        Assert.False(((INode)types["Node"]["cloneNode"].Call(div)!).HasChildNodes);
        Assert.False(((INode)types["Document"]["importNode"].Call(document, div)!).HasChildNodes);

        var anchor = (IElement)create.Call(document, "a")!;
        types["HTMLAnchorElement"]["type"].Set!(anchor, "text/html");
        Assert.Equal("text/html", anchor.GetAttribute("type"));
        var select = (IHtmlSelectElement)create.Call(document, "select")!;
        select.InnerHtml = "<option>a<option>b<option>c";
        // Index 2 selects the third option, so the value is "c"; index 5 has no option and leaves
        // nothing selected, which reads as -1.
        types["HTMLSelectElement"]["selectedIndex"].Set!(select, 2);
        Assert.Equal("c", select.Value);
        types["HTMLSelectElement"]["selectedIndex"].Set!(select, 5);
        Assert.Equal(-1, select.SelectedIndex);

        Assert.Null(types["Entity"]["notationName"].Set);
        Assert.Null(types["Notation"]["publicId"].Set);
        Assert.Null(types["Notation"]["systemId"].Set);
        // With no init, oldState and newState read as empty strings.
        var toggle = types["ToggleEvent"].Constructors[0].Call(null, "toggle")!;
        Assert.Equal("", types["ToggleEvent"]["oldState"].Get!(toggle));
        Assert.Equal("", types["ToggleEvent"]["newState"].Get!(toggle));
        Assert.Contains("deleteMedium", types["MediaList"].Members.Keys);
        Assert.Contains("initHashChangeEvent", types["HashChangeEvent"].Members.Keys);
        Assert.Null(types["AbortSignal"]["aborted"].Set);

        // createElementNS with the SVG namespace and "style" gives an object of the first CLR type
        // recorded for SVGStyleElement.
        var style = types["Document"]["createElementNS"].Call(document, NamespaceNames.SvgUri, "style")!;
        Assert.IsAssignableFrom(types["SVGStyleElement"].ClrTypes[0], style);
        types["SVGStyleElement"]["media"].Set!(style, "print");
        Assert.Equal("print", types["SVGStyleElement"]["media"].Get!(style));
    }

    [Fact]
    public void CombineRunsCoreDomFirst()
    {
        var order = new List<Int32>();
        var registry = new RecordingRegistry();

        // Combine returns one action that runs both registrations. The second one logs how many
        // types exist when it runs; that equals the final count, so CoreDom.Register ran first and
        // the logger added nothing.
        DomRegistrations.Combine(CoreDom.Register, r => order.Add(((RecordingRegistry)r).Types.Count))(registry);

        Assert.Equal([registry.Types.Count], order);
        Assert.True(registry.Types.ContainsKey("Node"));
    }
}
