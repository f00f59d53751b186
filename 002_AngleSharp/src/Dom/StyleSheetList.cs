namespace AngleSharp.Dom;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The live list of the sheets of the style and link elements in a tree, in tree order; the
/// elements without a sheet are skipped.
/// </summary>
/// <param name="root">The document or shadow root of the tree.</param>
sealed class StyleSheetList(Node root) : IStyleSheetList
{
    /// <summary>
    /// Gets the sheets as they are now.
    /// </summary>
    public IEnumerable<IStyleSheet> Sheets => root.GetDescendants().OfType<ILinkStyle>().Select(m => m.Sheet).OfType<IStyleSheet>();

    /// <inheritdoc />
    public IStyleSheet? this[Int32 index] => index < 0 ? null : Sheets.ElementAtOrDefault(index);

    /// <inheritdoc />
    public Int32 Length => Sheets.Count();
}
