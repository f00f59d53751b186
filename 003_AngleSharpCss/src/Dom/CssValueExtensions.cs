namespace AngleSharp.Css.Dom;

using AngleSharp.Css.TypedOm;
using AngleSharp.Css.Values;
using System;
using System.Linq;

/// <summary>
/// The direction a length is laid out in: a percentage refers to the viewport's width or
/// height along it.
/// </summary>
public enum RenderMode
{
    /// <summary>Along the width.</summary>
    Horizontal,
    /// <summary>Along the height.</summary>
    Vertical,
}

/// <summary>
/// Resolves values on a device.
/// </summary>
public static class CssValueExtensions
{
    // The initial font size: nothing is laid out, so the font-relative units refer to it, ex and
    // ch to half of it.
    private const Double FontSize = 16;

    /// <summary>
    /// Resolves a length, a percentage or a calc() of them to CSS pixels on the device.
    /// </summary>
    /// <returns>The pixels, or 0 for a value that is no length.</returns>
    public static Double AsPx(this ICssValue value, IRenderDevice device, RenderMode mode)
    {
        var sum = CssStyleValueReifier.ReifyNumeric(value)?.ToSumValue();
        Double width = device.ViewPortWidth, height = device.ViewPortHeight;

        return sum?.Sum(item => item.GetSingleUnit() is not { } unit ? 0 : CssUnits.TryConvert(item.Value, unit, "px", out var px) ? px : item.Value * unit switch
        {
            "em" or "rem" or "lh" or "rlh" or "cap" or "rcap" or "ic" or "ric" => FontSize,
            "ex" or "rex" or "ch" or "rch" => FontSize / 2,
            "vw" or "svw" or "lvw" or "dvw" or "vi" or "svi" or "lvi" or "dvi" => width / 100,
            "vh" or "svh" or "lvh" or "dvh" or "vb" or "svb" or "lvb" or "dvb" => height / 100,
            "percent" => (mode == RenderMode.Horizontal ? width : height) / 100,
            "vmin" or "svmin" or "lvmin" or "dvmin" => Math.Min(width, height) / 100,
            "vmax" or "svmax" or "lvmax" or "dvmax" => Math.Max(width, height) / 100,
            _ => 0,
        }) ?? 0;
    }
}
