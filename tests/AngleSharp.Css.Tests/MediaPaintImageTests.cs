namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Mod;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Media;
using System;
using Xunit;

public class MediaPaintImageTests
{
    private sealed class WebpImages : IResourceService<IImageInfo>
    {
        public Boolean SupportsType(String mimeType) => mimeType == "image/webp";
    }

    private static IElement Create(IDocument document, INode parent, String tag, params (String Name, String Value)[] attributes)
    {
        var element = (IElement)parent.AppendChild(document.CreateElement(tag));

        foreach (var (name, value) in attributes)
        {
            element.SetAttribute(name, value);
        }

        return element;
    }

    [Fact]
    public void ImageSourceFitsTheDevicePictureSourcesAndSizes()
    {
        var document = new BrowsingContext(new DefaultRenderDevice { Resolution = 192, ViewPortWidth = 800 }, new WebpImages()).Window.Document;
        document.DocumentUri = "https://example.test/";
        var body = document.AppendChild(document.CreateElement("body"));
        String? Pick(IElement img) => ((IHtmlImageElement)img).GetImageSource() is { } m ? $"{m.Url.Href} {m.Density}" : null;

        Assert.Equal("https://example.test/a2.png 2", Pick(Create(document, body, "img", ("srcset", "a1.png 1x, a2.png 2x, a3.png 3x"), ("src", "a.png"))));
        Assert.Equal("https://example.test/m.png 2", Pick(Create(document, body, "img", ("srcset", "s.png 400w, m.png 800w, l.png 1600w"), ("sizes", "(max-width: 500px) 100vw, calc(40vw + 80px)"))));
        Assert.Equal("https://example.test/f.png 1", Pick(Create(document, body, "img", ("src", "f.png"))));

        var picture = Create(document, body, "picture");
        Create(document, picture, "source", ("type", "image/avif"), ("srcset", "p.avif"));
        Create(document, picture, "source", ("media", "(min-width: 1000px)"), ("srcset", "wide.png"));
        Create(document, picture, "source", ("type", "image/webp"), ("media", "(min-width: 600px)"), ("srcset", "p.webp 2x"));
        Assert.Equal("https://example.test/p.webp 2", Pick(Create(document, picture, "img", ("src", "f.png"))));
    }

    [Fact]
    public void ModifierTurnsRemIntoPixelsInsideCalcShadowsAndLists()
    {
        var modifier = new CSSModifier(16);

        Assert.Equal("width: calc(100% - 32px);box-shadow: 8px 4px 16px red, inset 0 0 2px blue !important;border-radius: 16px / 8px;transform: translateX(24px);color: red;",
            modifier.ModifyDeclaration("width: calc(100% - 2rem); box-shadow: .5rem 4px 1rem red, inset 0 0 2px blue !important; border-radius: 1rem / .5rem; transform: translateX(1.5rem); color: red"));
        Assert.Equal("margin: 0;", modifier.ModifyDeclaration("margin: 0"));
    }
}
