/*
 * Checks that the SVG element factory maps tag names to specific element classes in the SVG
 * namespace. It keeps the given local name unchanged and falls back to the generic SvgElement for
 * an unknown name. Cloning must keep the concrete type and the attributes, and copy child nodes
 * only when the clone is deep.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using AngleSharp.Svg.Dom;
using System;
using Xunit;

public class SvgTests
{
    /// <summary>
    /// "Rect" is not mapped even though "rect" differs only in case, so the lookup is
    /// case-sensitive. The camel-case "foreignObject" is still recognised.
    /// </summary>
    [Theory]
    [InlineData("svg", "SvgSvgElement", "svg")]
    [InlineData("circle", "SvgCircleElement", "circle")]
    [InlineData("desc", "SvgDescElement", "desc")]
    [InlineData("foreignObject", "SvgForeignObjectElement", "foreignObject")]
    [InlineData("title", "SvgTitleElement", "title")]
    [InlineData("style", "SvgStyleElement", "style")]
    [InlineData("Rect", "SvgElement", "Rect")]
    public void FactoryCreatesTheClassOfTheName(String name, String type, String localName)
    {
        var document = new BrowsingContext().Window.Document;

        var element = document.Context.GetFactory<IElementFactory<Document, SvgElement>>().Create(document, name);

        Assert.Equal(type, element.GetType().Name);
        Assert.Equal(localName, element.LocalName);
        Assert.Equal(NamespaceNames.SvgUri, element.NamespaceUri);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CloneKeepsTheTypeAndTheAttributes(Boolean deep)
    {
        var document = new BrowsingContext().Window.Document;
        var factory = document.Context.GetFactory<IElementFactory<Document, SvgElement>>();
        var circle = factory.Create(document, "circle");
        // The mixed-case attribute name must read back unchanged on the clone.
        circle.SetAttribute("viewBox", "0 0 1 1");
        circle.AppendChild(factory.Create(document, "title"));

        var clone = (SvgElement)circle.Clone(document, deep);

        Assert.IsAssignableFrom<ISvgCircleElement>(clone);
        Assert.Equal("0 0 1 1", clone.GetAttribute("viewBox"));
        // A shallow clone has no children, while a deep clone copies the single title child.
        Assert.Equal(deep ? 1 : 0, clone.ChildNodes.Length);
        // The type of the copied child is checked only for a deep clone, because a shallow clone
        // has no child to index.
        Assert.True(!deep || clone.ChildNodes[0] is ISvgTitleElement);
    }
}
