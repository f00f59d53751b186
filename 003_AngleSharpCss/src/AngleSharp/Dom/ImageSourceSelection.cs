namespace AngleSharp.Dom;

using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;

/// <summary>
/// The source chosen for an image element, with the pixel density it was chosen for.
/// </summary>
/// <param name="url">The address of the source.</param>
/// <param name="density">The density of the source, in image pixels per CSS pixel.</param>
public sealed class ImageSourceSelection(Url url, Double density)
{
    /// <summary>Gets the address of the source.</summary>
    public Url Url => url;

    /// <summary>Gets the density of the source.</summary>
    public Double Density => density;
}

/// <summary>
/// The image element's view of its picture.
/// </summary>
public static class HtmlImageElementExtensions
{
    /// <summary>
    /// Gets the source elements before the image in its picture parent; popping the stack gives
    /// them in document order. An image outside a picture has none.
    /// </summary>
    public static Stack<IHtmlSourceElement> GetSources(this IHtmlImageElement img)
    {
        var sources = new Stack<IHtmlSourceElement>();

        if (img.ParentElement is IHtmlPictureElement)
        {
            for (var node = img.PreviousSibling; node is not null; node = node.PreviousSibling)
            {
                if (node is IHtmlSourceElement source)
                {
                    sources.Push(source);
                }
            }
        }

        return sources;
    }
}
