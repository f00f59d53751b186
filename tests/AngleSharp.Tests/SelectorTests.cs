/*
 * Checks that a compound selector matches an element only when each of its parts matches, and that
 * its text and specificity are built from those parts. It also checks how class names are escaped
 * in selector text, and how child positions count only element siblings and follow changes to the
 * tree. The private visitor records each callback it receives as a string, so the test can compare
 * which callback each kind of selector calls.
 */
namespace AngleSharp.Tests;

using AngleSharp.Css.Dom;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SelectorTests
{
    [Fact]
    public void CompoundMatchesAllItsParts()
    {
        var element = (Element)new BrowsingContext().Window.Document.CreateElement("div");
        // The class value has a space at each end and a tab in the middle, so splitting on
        // whitespace gives the classes "a" and "bc". That is why ".a" matches here and ".b" fails
        // further down.
        element.SetAttribute("class", " a\tbc ");
        var compound = new CompoundSelector();
        compound.Add(new ClassSelector("a"));
        var visitor = new Visitor();

        Assert.True(compound.Match(element, element));
        Assert.Equal(".a", compound.Text);
        // The element has no data-x attribute yet, so adding this part makes the compound fail.
        // Once the attribute is set, even to an empty value, it counts as present and the compound
        // matches again.
        compound.Add(new AttrAvailableSelector("data-x", ""));
        Assert.False(compound.Match(element, element));
        element.SetAttribute("data-x", "");
        Assert.True(compound.Match(element, element));
        Assert.False(new ClassSelector("b").Match(element, element));
        Assert.Equal(".a[data-x]", compound.Text);
        // A non-empty namespace is written as a prefix with a bar, while the empty namespace used
        // above adds nothing to the text.
        Assert.Equal("[svg|x]", new AttrAvailableSelector("x", "svg").Text);
        // The class and the attribute selector each add one to the middle component, which gives
        // (0, 2, 0).
        Assert.Equal(new Priority(0, 2, 0), compound.Specificity);
        compound.Accept(visitor);
        new ClassSelector("b").Accept(visitor);
        new AttrAvailableSelector("data-x", "").Accept(visitor);
        // The compound reports itself once through Many, with its parts' texts joined together.
        // The standalone selectors call Class and Attribute instead, and a presence test gives
        // "[data-x]", so its operator and value add nothing.
        Assert.Equal(new[] { "many .a[data-x]", ".b", "[data-x]" }, visitor.Seen);
    }

    /// <summary>
    /// Each case shows one escaping rule. A non-ASCII letter is kept, and a leading digit becomes a
    /// hex escape followed by a space. A digit after a leading hyphen is escaped the same way, and
    /// a lone hyphen is escaped with a backslash. A dot and a space get a backslash, U+0001 becomes
    /// "\1 ", and NUL becomes U+FFFD.
    /// </summary>
    [Theory]
    [InlineData("a-b_c\u00e9", ".a-b_c\u00e9")]
    [InlineData("1x", ".\\31 x")]
    [InlineData("-1", ".-\\31 ")]
    [InlineData("-", ".\\-")]
    [InlineData("a.b c", ".a\\.b\\ c")]
    [InlineData("\u0001\0", ".\\1 \ufffd")]
    public void ClassTextEscapesTheName(String name, String text) =>
        Assert.Equal(text, new ClassSelector(name).Text);

    [Fact]
    public void ChildPositionsCountElementsAndFollowChanges()
    {
        var document = new BrowsingContext().Window.Document;
        var parent = (Element)document.CreateElement("div");
        parent.AppendChild(document.CreateElement("p"));
        var text = parent.AppendChild(document.CreateTextNode("t"));
        var middle = (Node)parent.AppendChild(document.CreateElement("p"));
        var last = (Node)parent.AppendChild(document.CreateElement("p"));

        // The text node is skipped, so the middle p is the second element whether counted from the
        // start (false) or from the end (true).
        Assert.Equal(2, ChildPositionMemo.GetPosition(parent.ChildNodes, middle, false));
        Assert.Equal(2, ChildPositionMemo.GetPosition(parent.ChildNodes, middle, true));
        // Removing a text node must leave element positions as they were, so the last p is still
        // third from the start.
        parent.RemoveChild(text);
        Assert.Equal(3, ChildPositionMemo.GetPosition(parent.ChildNodes, last, false));
        Assert.Equal(2, ChildPositionMemo.GetPosition(parent.ChildNodes, middle, true));
        parent.AppendChild(document.CreateElement("p"));
        // Appending a fourth p makes the middle p third from the end. A position remembered from
        // the earlier call must not be reused.
        Assert.Equal(3, ChildPositionMemo.GetPosition(parent.ChildNodes, middle, true));
    }

    /// <summary>
    /// Records one string per callback; Many joins the text of each selector it receives.
    /// </summary>
    private sealed class Visitor : ISelectorVisitor
    {
        public List<String> Seen { get; } = new();

        public void Attribute(String name, String op, String? value) => Seen.Add($"[{name}{op}{value}]");

        public void Class(String name) => Seen.Add("." + name);

        public void Many(IEnumerable<ISelector> selectors) => Seen.Add("many " + String.Concat(selectors.Select(m => m.Text)));

        public void Type(String name) => Seen.Add(name);

        public void Id(String value) => Seen.Add("#" + value);

        public void Child(String name, Int32 step, Int32 offset, ISelector? selector) => Seen.Add(name);

        public void PseudoClass(String name) => Seen.Add(":" + name);

        public void PseudoElement(String name) => Seen.Add("::" + name);

        public void List(IEnumerable<ISelector> selectors) => Seen.Add("list");

        public void Combinator(IEnumerable<ISelector> selectors, IEnumerable<String> symbols) => Seen.Add("combinator");
    }
}
