/*
 * Options read by TextDecoderStream: Fatal makes invalid bytes throw, and IgnoreBom keeps a
 * leading mark as content.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

public sealed class TextDecoderOptions
{
    [DomName("fatal")]
    public Boolean Fatal
    {
        get;
        set;
    }

    [DomName("ignoreBOM")]
    public Boolean IgnoreBom
    {
        get;
        set;
    }
}
