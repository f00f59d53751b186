/*
 * Checks the CSS selector parser by parsing selector text and testing what it matches, its
 * specificity, how it serializes, when it is rejected and how state-based and nesting selectors
 * behave. Most tests parse with one shared CssSelectorParser and match against a fresh tree from
 * Build, so no test changes a tree another test reads. Matches walks that tree depth first and
 * reports the ids of matching elements in document order. The expected strings and Priority
 * triples in the data rows are the contract each case is checked against.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Dom;
using AngleSharp.Css.Parser;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using System;
using System.Linq;
using Xunit;

public class SelectorParserTests
{
    /// <summary>
    /// The parser is shared by every test and is only used through ParseSelector, so tests do not
    /// depend on one another's order.
    /// </summary>
    private static readonly CssSelectorParser Parser = new();

    /// <summary>
    /// html > body > (div#a.x.y[data-k] > p#p1.x, span#s1, p#p2[lang]), ul#u > li#l1..l4 (l2.x).
    /// </summary>
    private static IDocument Build()
    {
        // A new browsing context gives each call its own empty document, so ids and forced states
        // set in one test never show up in another.
        var document = new BrowsingContext().Window.Document;
        var html = document.AppendChild(document.CreateElement("html"));
        var body = html.AppendChild(document.CreateElement("body"));
        // Local helper that creates, labels and attaches an element in one step and returns it
        // typed as IElement so callers can chain SetAttribute.
        IElement Add(INode parent, String tag, String id, String? cls = null)
        {
            var element = document.CreateElement(tag);
            element.Id = id;
            if (cls is not null) element.ClassName = cls;
            return (IElement)parent.AppendChild(element);
        }

        // The data-k value is mixed case on purpose so the case-insensitive i flag and the
        // case-sensitive prefix, suffix and substring tests differ.
        var div = Add(body, "div", "a", "x y");
        div.SetAttribute("data-k", "Foo-bar");
        Add(div, "p", "p1", "x");
        Add(div, "span", "s1");
        Add(div, "p", "p2").SetAttribute("lang", "en-US");
        var ul = Add(body, "ul", "u");
        Add(ul, "li", "l1");
        Add(ul, "li", "l2", "x");
        Add(ul, "li", "l3");
        Add(ul, "li", "l4");
        return document;
    }

    /// <summary>
    /// Only elements with an id are listed, so html and body never show up even when they match.
    /// The scope defaults to the root element when no scope is given.
    /// </summary>
    private static String Matches(IDocument document, ISelector selector, IElement? scope = null) =>
        String.Join(" ", document.DocumentElement!.Children.SelectMany(Walk)
            .Where(m => !String.IsNullOrEmpty(m.Id) && selector.Match(m, scope ?? document.DocumentElement!)).Select(m => m.Id));

    /// <summary>
    /// Pre-order walk: the element comes before its descendants, which keeps the reported ids in
    /// document order.
    /// </summary>
    private static IElement[] Walk(IElement element) => [element, .. element.Children.SelectMany(Walk)];

    /// <summary>
    /// The last three numbers are the expected specificity as ids, classes and types. For a list it
    /// is the largest part, as in p:first-of-type:only-child (0,2,1) beating :root &gt; :empty
    /// (0,2,0). :where adds nothing, :is and :has take their most specific argument, and
    /// :nth-child(1 of .x) counts itself plus .x for (0,2,0). That row matches a, p1 and l2 because
    /// each is the first .x among its siblings.
    /// </summary>
    [Theory]
    [InlineData("p", "p1 p2", 0, 0, 1)]
    [InlineData("*", "a p1 s1 p2 u l1 l2 l3 l4", 0, 0, 0)]
    [InlineData("#s1", "s1", 1, 0, 0)]
    [InlineData("li.x", "l2", 0, 1, 1)]
    [InlineData("[data-k]", "a", 0, 1, 0)]
    [InlineData("[data-k^=Foo][data-k$=\"bar\"]", "a", 0, 2, 0)]
    [InlineData("[data-k=foo-bar i], [lang|=en], [class~=y s], [data-k*=O-B]", "a p2", 0, 1, 0)]
    [InlineData("li:nth-child(odd)", "l1 l3", 0, 1, 1)]
    [InlineData(":nth-last-child(-n+2)", "a s1 p2 u l3 l4", 0, 1, 0)]
    [InlineData(":nth-child(1 of .x)", "a p1 l2", 0, 2, 0)]
    [InlineData("p:nth-of-type(2)", "p2", 0, 1, 1)]
    [InlineData("li:first-child, li:last-child, span:only-of-type", "s1 l1 l4", 0, 1, 1)]
    [InlineData("p:first-of-type:only-child, :root > :empty", "", 0, 2, 1)]
    [InlineData("body > :empty, ul > :last-of-type", "l4", 0, 1, 1)]
    [InlineData("div > p", "p1 p2", 0, 0, 2)]
    [InlineData("div p + span", "s1", 0, 0, 3)]
    [InlineData("#p1 ~ p", "p2", 1, 0, 1)]
    [InlineData("body .x", "a p1 l2", 0, 1, 1)]
    [InlineData("span, #u", "s1 u", 1, 0, 0)]
    [InlineData(":is(span, #u)", "s1 u", 1, 0, 0)]
    [InlineData(":where(#u) li", "l1 l2 l3 l4", 0, 0, 1)]
    [InlineData("p:not(.x)", "p2", 0, 1, 1)]
    [InlineData("div:has(> span), ul:has(+ p, li.x)", "a u", 0, 1, 2)]
    [InlineData("p::before", "", 0, 0, 2)]
    public void ParsedSelectorMatchesWithItsSpecificity(String text, String ids, Int32 a, Int32 b, Int32 c)
    {
        // The null-forgiving operator is needed because ParseSelector returns null for invalid
        // text, as the null test below shows.
        var selector = Parser.ParseSelector(text)!;

        Assert.Equal(ids, Matches(Build(), selector));
        Assert.Equal(new Priority(a, b, c), selector.Specificity);
    }

    /// <summary>
    /// Serialization adds spaces around combinators, turns even into 2n and :before into ::before,
    /// and drops comments. It lowercases pseudo-class names but keeps the tag case. Attribute
    /// strings come back double-quoted, with inner quotes escaped.
    /// </summary>
    [Theory]
    [InlineData("div>p+span~p  a", "div > p + span ~ p a")]
    [InlineData("LI:NTH-CHILD( even ):nth-last-of-type(-n+3 )", "LI:nth-child(2n):nth-last-of-type(-n+3)")]
    [InlineData("p:before,:has(> a /* c */ b)", "p::before, :has(> a b)")]
    [InlineData("[a='x\"y' i]", "[a=\"x\\\"y\" i]")]
    public void ParsedSelectorSerializes(String text, String expected) =>
        Assert.Equal(expected, Parser.ParseSelector(text)!.Text);

    /// <summary>
    /// Each row must give null rather than throw. This covers an unknown pseudo-class, a missing or
    /// extra value or flag, a leading combinator, a trailing comma, a type after an attribute, a
    /// bad An+B, an of clause outside :nth-child and an unclosed :is.
    /// </summary>
    [Theory]
    [InlineData("a!b")]
    [InlineData(":unknown")]
    [InlineData("[x=]")]
    [InlineData("[x=y q]")]
    [InlineData("> a")]
    [InlineData("a,")]
    [InlineData("[x]div")]
    [InlineData("p:nth-child(2n1)")]
    [InlineData(":nth-of-type(1 of p)")]
    [InlineData(":is(a")]
    public void InvalidSelectorGivesNull(String text) => Assert.Null(Parser.ParseSelector(text));

    [Fact]
    public void ModalMatchesADialogShownModally()
    {
        var document = Build();
        var dialog = (IHtmlDialogElement)document.Body!.AppendChild(document.CreateElement("dialog"));
        var modal = Parser.ParseSelector("dialog:modal")!;

        // A dialog opened with Show is open but not modal, so :modal must stay false until
        // ShowModal.
        dialog.Show();
        Assert.False(modal.Match(dialog, dialog));
        // The dialog is closed first because it is still open from Show, and the HTML standard
        // makes showModal fail on a dialog that is already open but not modal.
        dialog.Close();
        dialog.ShowModal();
        Assert.True(modal.Match(dialog, dialog));
        // Being modal does not make the dialog match :fullscreen.
        Assert.False(Parser.ParseSelector(":fullscreen")!.Match(dialog, dialog));
    }

    [Fact]
    public void PopoverOpenMatchesAShowingPopover()
    {
        var document = Build();
        var element = (IHtmlElement)document.GetElementById("s1")!;
        var open = Parser.ParseSelector(":popover-open")!;
        element.SetPopover("auto");

        Assert.False(open.Match(element, element));
        element.ShowPopover();
        Assert.True(open.Match(element, element));
        element.HidePopover();
        Assert.False(open.Match(element, element));
    }

    [Fact]
    public void DefinedMatchesAllButUndefinedCustomElements()
    {
        var document = Build();
        var defined = Parser.ParseSelector(":defined")!;

        Assert.True(defined.Match(document.Body!, document.Body!));
        // The element is created but never attached or defined. A hyphenated name makes it a
        // custom element, which is what :defined rejects.
        Assert.False(defined.Match(document.CreateElement("my-el"), document.Body!));
    }

    [Fact]
    public void ForcedStateWinsOverTheOwnTest()
    {
        var document = Build();
        var p1 = document.GetElementById("p1")!;
        var hover = Parser.ParseSelector("div :hover")!;
        var first = Parser.ParseSelector(":first-child")!;

        Assert.False(hover.Match(p1, p1));
        // A forced state overrides the element's real state in both directions: hover becomes
        // true, and first-child becomes false although p1 really is the first child of div.
        PseudoClassStateStore.Set(p1, "hover", true);
        PseudoClassStateStore.Set(p1, "first-child", false);
        Assert.True(hover.Match(p1, p1));
        Assert.False(first.Match(p1, p1));
        // Setting null removes the override, so the real structural test decides again.
        PseudoClassStateStore.Set(p1, "first-child", null);
        Assert.True(first.Match(p1, p1));
    }

    [Fact]
    public void NestingSelectorStandsForTheParent()
    {
        var document = Build();
        var parent = Parser.ParseSelector(".x")!;
        // Each relative part gets an implied & for the parent. Traced against the tree: & p gives
        // p1 and p2, & > span gives s1, &.y gives a, and :is(&) + * gives the next siblings of the
        // .x elements (u after a, s1 after p1, l3 after l2).
        var nested = Parser.ParseSelector("p, > span, &.y, :is(&) + *", parent)!;

        Assert.Equal("& p, & > span, &.y, :is(&) + *", nested.Text);
        Assert.Equal("a p1 s1 p2 u l3", Matches(document, nested));
        // & takes the parent's specificity (0,1,0), and .y adds one more class, giving (0,2,0).
        Assert.Equal(new Priority(0, 2, 0), Parser.ParseSelector("&.y", parent)!.Specificity);
        // With no parent selector, & stands for the scope element a, so only its .x child p1
        // matches.
        Assert.Equal("p1", Matches(document, Parser.ParseSelector("& > .x")!, document.GetElementById("a")));
    }
}
