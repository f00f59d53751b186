/*
 * Checks core node behaviour: whether a node is connected, attribute toggling and name checks,
 * element creation, and event dispatch. The dispatch tests cover listener de-duplication,
 * redispatch, passive listeners, shadow boundaries, and the capture-then-bubble order. Events are
 * built with positional flags: type, then bubbles, cancelable and, in one case, composed.
 * Listeners write into shared lists, and the tests compare those lists at the end to check which
 * listeners ran and in what order.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;
using Xunit;

public class NodeTests
{
    [Fact]
    public void IsConnectedFollowsTheDocument()
    {
        var document = new BrowsingContext().Window.Document;
        var parent = (Element)document.CreateElement("div");
        var child = parent.AppendChild(document.CreateElement("span"));

        // A node counts as connected only while its ancestors reach the document. Removing the
        // parent disconnects the child again.
        Assert.False(child.IsConnected());
        document.AppendChild(parent);
        Assert.True(child.IsConnected());
        Assert.True(document.IsConnected());
        document.RemoveChild(parent);
        Assert.False(child.IsConnected());

        var inShadow = parent.AttachShadow().AppendChild(document.CreateElement("b"));
        // A node in a shadow root is connected only when the shadow host is in the document.
        Assert.False(inShadow.IsConnected());
        document.AppendChild(parent);
        Assert.True(inShadow.IsConnected());
    }

    [Theory]
    [InlineData(false, null, true)]
    [InlineData(true, null, false)]
    [InlineData(true, true, true)]
    [InlineData(false, false, false)]
    public void ToggleAttributeFollowsForce(Boolean present, Boolean? force, Boolean expected)
    {
        var element = new BrowsingContext().Window.Document.CreateElement("div");

        if (present)
        {
            element.SetAttribute("hidden", "");
        }

        // The name is passed as "Hidden" but matches "hidden", because HTML element attribute
        // names are lowercased. Without force the attribute flips; with force it is set to that
        // value.
        Assert.Equal(expected, element.ToggleAttribute("Hidden", force));
        Assert.Equal(expected, element.HasAttribute("hidden"));
    }

    [Theory]
    [InlineData("a-b.c:d_1", true)]
    [InlineData("\u00e9\ud800\udc00", true)]
    [InlineData("", false)]
    [InlineData("1a", false)]
    [InlineData("-a", false)]
    [InlineData("a b", false)]
    [InlineData("a\u00d7", false)]
    public void ToggleAttributeNeedsAnXmlName(String name, Boolean valid)
    {
        var element = new BrowsingContext().Window.Document.CreateElement("div");

        if (valid)
        {
            // A valid name with force false still returns false, and nothing is added.
            Assert.False(element.ToggleAttribute(name, false));
        }
        else
        {
            Assert.Equal(DomError.InvalidCharacter, Assert.Throws<DomException>(() => element.ToggleAttribute(name)).Code);
        }
    }

    [Theory]
    [InlineData("DIV", "div", false)]
    [InlineData("my-el", "my-el", false)]
    [InlineData("blink", "blink", true)]
    public void CreateElementLowersAndKnowsTheHtmlTags(String name, String localName, Boolean unknown)
    {
        var element = new BrowsingContext().Window.Document.CreateElement(name);

        Assert.Equal(localName, element.LocalName);
        Assert.Equal(unknown, element is IHtmlUnknownElement);
    }

    [Fact]
    public void DispatchCallsTheListenersOfTheType()
    {
        var target = new EventTarget();
        var seen = new List<String>();
        DomEventHandler first = (sender, ev) => seen.Add("first " + ev.Type);
        DomEventHandler second = (sender, ev) => seen.Add("second " + (sender == target));
        target.AddEventListener("x", first);
        // Registering the same handler for the same type twice keeps one copy. The "y"
        // registration never runs for "x" events.
        target.AddEventListener("x", first);
        target.AddEventListener("x", second);
        target.AddEventListener("y", first);

        target.Dispatch(new Event("x"));
        target.RemoveEventListener("x", first);
        target.Dispatch(new Event("x"));

        // After first is removed, only second runs on the second dispatch, and it receives the
        // target as sender.
        Assert.Equal(new[] { "first x", "second True", "second True" }, seen);
    }

    [Fact]
    public void DispatchRefusesARedispatchAndIgnoresPassiveCancels()
    {
        var target = new EventTarget();
        var ev = new Event("x", false, true);
        // Dispatching an event that is already being dispatched throws InvalidState.
        target.AddEventListener("x", (sender, e) => Assert.Equal(DomError.InvalidState, Assert.Throws<DomException>(() => target.Dispatch(e)).Code));
        target.AddEventListener("x", (sender, e) => e.Cancel(), new AddEventListenerOptions { Passive = true });

        Assert.True(target.Dispatch(ev));
        // A passive listener's Cancel is ignored, so the dispatch returns true and the default is
        // not prevented.
        Assert.False(ev.IsDefaultPrevented);

        // A listener that throws ends the dispatch, so the event can be dispatched again.
        target.AddEventListener("y", (sender, e) => throw new InvalidOperationException());
        var failing = new Event("y");
        Assert.Throws<InvalidOperationException>(() => target.Dispatch(failing));
        Assert.Throws<InvalidOperationException>(() => target.Dispatch(failing));
    }

    [Fact]
    public void CloneKeepsTheUrlAndLoadAndShadowEventsFollowTheirPath()
    {
        var window = new BrowsingContext().Window;
        var document = window.Document;
        document.DocumentUri = "https://example.test/a";
        var host = (Element)document.AppendChild(document.CreateElement("div"));
        var img = host.AppendChild(document.CreateElement("img"));
        var inner = host.AttachShadow().AppendChild(document.CreateElement("b"));
        var seen = new List<String>();
        window.AddEventListener("load", (sender, ev) => seen.Add("load"));
        window.AddEventListener("x", (sender, ev) => seen.Add("x"));
        // The arguments give a bubbling, non-cancelable, composed event, so it can cross the
        // shadow boundary.
        var composed = new Event("x", true, false, true);

        // The bubbling load event from img does not reach window, but the composed x event does.
        img.Dispatch(new Event("load", true, false));
        inner.Dispatch(composed);

        Assert.Equal("https://example.test/a", ((IDocument)document.Clone(false)).Url);
        Assert.Equal(["x"], seen);
        // After dispatch, the event reports the shadow host rather than the inner node.
        Assert.Same(host, composed.OriginalTarget);
    }

    [Fact]
    public void DispatchCapturesThenBubblesAlongTheTree()
    {
        var document = new BrowsingContext().Window.Document;
        var outer = document.CreateElement("div");
        var middle = outer.AppendChild(document.CreateElement("p"));
        var inner = middle.AppendChild(document.CreateElement("b"));
        var seen = new List<String>();

        // Each node gets a capturing and a bubbling listener. The tree is never attached to the
        // document, so the path is only the parent chain.
        foreach (var (node, name) in new[] { (outer, "outer"), (middle, "middle"), (inner, "inner") })
        {
            node.AddEventListener("x", (sender, ev) => seen.Add($"{name} capture {ev.Phase}"), true);
            node.AddEventListener("x", (sender, ev) => seen.Add($"{name} {ev.Phase} {ev.OriginalTarget == inner}"));
        }

        // Stop keeps the event from reaching outer, and Cancel makes the dispatch of y return
        // false.
        middle.AddEventListener("y", (sender, ev) => { ev.Stop(); ev.Cancel(); });
        outer.AddEventListener("y", (sender, ev) => seen.Add("outer y"));

        Assert.True(inner.Dispatch(new Event("x", true, true)));
        Assert.False(inner.Dispatch(new Event("y", true, true)));
        Assert.Equal(["outer capture Capturing", "middle capture Capturing", "inner capture AtTarget",
            "inner AtTarget True", "middle Bubbling True", "outer Bubbling True"], seen);
    }
}
