/*
 * Checks how media queries, image source selection, paint worklets and the rem modifier respond to
 * a render device and its settings. Media query lists re-evaluate when the device's viewport width
 * or resolution changes, and they raise change events. Image selection combines the device
 * resolution, the viewport width and the image types that the resource service supports. Painting
 * runs the modules loaded into a paint worklet against an element's computed style.
 */
namespace AngleSharp.Css.Tests;

using AngleSharp.Css.Dom.Events;
using AngleSharp.Css.Mod;
using AngleSharp.Css.Painting;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Media;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class MediaPaintImageTests
{
    /// <summary>
    /// Declares only WebP as a supported image type, so picture sources of other types are skipped.
    /// </summary>
    private sealed class WebpImages : IResourceService<IImageInfo>
    {
        public Boolean SupportsType(String mimeType) => mimeType == "image/webp";
    }

    /// <summary>
    /// Appends the new element to the given parent before setting its attributes, so each element
    /// is already in the tree when it is queried.
    /// </summary>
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
    public void MatchMediaFollowsTheDevice()
    {
        var device = new DefaultRenderDevice { ViewPortWidth = 800 };
        var window = new BrowsingContext(device).Window;
        var wide = window.MatchMedia("(min-width: 600px)");
        var sharp = window.MatchMedia("(min-resolution: 2dppx)");
        var seen = new List<String>();
        DomEventHandler legacy = (_, ev) => seen.Add($"legacy {((MediaQueryListEvent)ev).IsMatch}");
        wide.Changed += (_, ev) => seen.Add($"{((MediaQueryListEvent)ev).Media} {((MediaQueryListEvent)ev).IsMatch}");
        wide.AddListener(legacy);
        // Width 800 passes min-width 600px. The device's resolution does not meet 2dppx until it
        // is set to 192 below.
        Assert.Equal((true, false), (wide.IsMatched, sharp.IsMatched));

        // This change raises events only on wide, because sharp has no listeners. The Changed
        // handler was attached before the legacy listener, so it is logged first.
        device.ViewPortWidth = 500;
        device.Resolution = 192;
        Assert.Equal((false, true), (wide.IsMatched, sharp.IsMatched));
        wide.RemoveListener(legacy);
        // Once the legacy listener is removed, only the Changed handler logs the switch back to
        // true.
        device.ViewPortWidth = 700;
        Assert.Equal(["(min-width: 600px) False", "legacy False", "(min-width: 600px) True"], seen);
    }

    [Fact]
    public void ImageSourceFitsTheDevicePictureSourcesAndSizes()
    {
        // A resolution of 192 gives 2 dppx, so density descriptors prefer the 2x candidate.
        var document = new BrowsingContext(new DefaultRenderDevice { Resolution = 192, ViewPortWidth = 800 }, new WebpImages()).Window.Document;
        document.DocumentUri = "https://example.test/";
        var body = document.AppendChild(document.CreateElement("body"));
        String? Pick(IElement img) => ((IHtmlImageElement)img).GetImageSource() is { } m ? $"{m.Url.Href} {m.Density}" : null;

        Assert.Equal("https://example.test/a2.png 2", Pick(Create(document, body, "img", ("srcset", "a1.png 1x, a2.png 2x, a3.png 3x"), ("src", "a.png"))));
        // At viewport 800 the first size condition fails, so calc(40vw + 80px) = 320 + 80 = 400px.
        // At 2 dppx this needs an 800w candidate, which is m.png, with a density of 800 / 400 = 2.
        Assert.Equal("https://example.test/m.png 2", Pick(Create(document, body, "img", ("srcset", "s.png 400w, m.png 800w, l.png 1600w"), ("sizes", "(max-width: 500px) 100vw, calc(40vw + 80px)"))));
        // An img with only src gets density 1.
        Assert.Equal("https://example.test/f.png 1", Pick(Create(document, body, "img", ("src", "f.png"))));

        var picture = Create(document, body, "picture");
        // The avif source is skipped because its type is not supported, and wide.png is skipped
        // because 800 < 1000. The webp source is the first whose type and media both match.
        Create(document, picture, "source", ("type", "image/avif"), ("srcset", "p.avif"));
        Create(document, picture, "source", ("media", "(min-width: 1000px)"), ("srcset", "wide.png"));
        Create(document, picture, "source", ("type", "image/webp"), ("media", "(min-width: 600px)"), ("srcset", "p.webp 2x"));
        Assert.Equal("https://example.test/p.webp 2", Pick(Create(document, picture, "img", ("src", "f.png"))));
    }

    [Fact]
    public async Task PaintDrawsRegisteredDefinitionsWithTheComputedStyle()
    {
        var seen = String.Empty;
        // The definition records its size, its input properties and its typed arguments, then
        // fills the whole area. This fill is what the recorded command below shows.
        var loader = new PaintModuleLoader().Add("https://example.test/ring.js", scope => scope.RegisterPaint("ring", new PaintDefinition((context, size, properties, arguments) =>
        {
            seen = $"{size.Width}x{size.Height} {String.Join(" ", properties.Select(m => $"{m.Key}={m.Value[0]}"))} {arguments[0].GetType().Name}:{arguments[0]} {arguments[1].GetType().Name}:{arguments[1]}";
            context.FillRect(0, 0, size.Width, size.Height);
        })
        { InputProperties = ["--ring", "color"], InputArguments = ["<length>", "*"] }));
        var window = new BrowsingContext(loader).Window;
        var document = window.Document;
        document.DocumentUri = "https://example.test/";
        await CssHelpers.GetPaintWorklet(window).AddModule("ring.js");
        // Loading a URL that the loader does not know rejects with a DomException.
        await Assert.ThrowsAsync<DomException>(() => CssHelpers.GetPaintWorklet(window).AddModule("none.js"));

        var parent = Create(document, document, "div", ("style", "color: green"));
        // The url() layer is not a paint image. The paint(none) layer names a definition that was
        // never registered.
        var element = Create(document, parent, "div", ("style", "background-image: paint(ring, 4px, a b), url(x.png), paint(none); --ring: 2"));
        var images = element.DrawPaintImages("background-image", new PaintSize(30, 20));

        Assert.Equal(2, images.Count);
        Assert.Null(images[1]);
        // --ring comes from the element itself and color is inherited from the parent. "4px"
        // matches <length> and becomes a unit value, while "a b" under "*" stays unparsed.
        Assert.Equal("30x20 --ring=2 color=green CssUnitValue:4px CssUnparsedValue:a b", seen);
        Assert.Equal(("ring", "fillRect(0, 0, 30, 20)"), (images[0].Name, ((RecordingPaintRenderingContext2D)images[0].Context).Commands[^1].ToString()));
        // With an empty argument list, where the definition declares two input arguments,
        // DrawPaintImage returns null.
        Assert.Null(element.DrawPaintImage(new Values.CssPaintValue("ring", []), new PaintSize(1, 1)));
    }

    [Fact]
    public void ModifierTurnsRemIntoPixelsInsideCalcShadowsAndLists()
    {
        // At 16 px per rem, 2rem → 32px, .5rem → 8px, 1rem → 16px and 1.5rem → 24px. The results
        // are also rewritten inside calc(), shadow lists, the radius slash syntax and transform
        // functions, and !important is kept.
        var modifier = new CSSModifier(16);

        Assert.Equal("width: calc(100% - 32px);box-shadow: 8px 4px 16px red, inset 0 0 2px blue !important;border-radius: 16px / 8px;transform: translateX(24px);color: red;",
            modifier.ModifyDeclaration("width: calc(100% - 2rem); box-shadow: .5rem 4px 1rem red, inset 0 0 2px blue !important; border-radius: 1rem / .5rem; transform: translateX(1.5rem); color: red"));
        // A declaration with no rem is only normalized, ending with a semicolon.
        Assert.Equal("margin: 0;", modifier.ModifyDeclaration("margin: 0"));
    }
}
