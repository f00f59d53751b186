/*
 * Reflects the media and type attributes, and passes the disabled flag to the first style sheet a
 * registered provider gives for this element.
 */
namespace AngleSharp.Svg.Dom;

using AngleSharp.Dom;
using System;
using System.Linq;

/// <summary>
/// Represents the style element.
/// </summary>
sealed class SvgStyleElement : SvgElement, ISvgStyleElement
{
    /// <summary>
    /// Creates a new element.
    /// </summary>
    public SvgStyleElement(Document owner, String? prefix = null)
        : base(owner, TagNames.Style, prefix)
    {
    }

    /// <summary>
    /// A missing attribute reads as empty; assigning null removes it.
    /// </summary>
    public String? Media { get => GetAttribute("media") ?? String.Empty; set { if (value is null) RemoveAttribute("media"); else SetAttribute("media", value); } }
    public String? Type { get => GetAttribute("type") ?? String.Empty; set { if (value is null) RemoveAttribute("type"); else SetAttribute("type", value); } }
    /// <summary>
    /// Providers are asked in order until one returns a sheet; null without an owner document.
    /// </summary>
    public IStyleSheet? Sheet => Owner?.Context.GetServices<IStyleSheetProvider>().Select(m => m.GetSheet(this)).FirstOrDefault(m => m is not null);
    /// <summary>
    /// With no sheet this reads false and assignments are dropped.
    /// </summary>
    public Boolean IsDisabled { get => Sheet?.IsDisabled ?? false; set { if (Sheet is { } sheet) sheet.IsDisabled = value; } }
}
