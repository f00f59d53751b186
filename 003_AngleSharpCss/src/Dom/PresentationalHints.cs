/*
 * Turns legacy presentational HTML attributes into a string of CSS declarations for one element.
 * GetDeclarations rejects non-HTML elements and adds quirks-mode defaults when the owner document
 * is in quirks or BackCompat mode. It then dispatches on the local name to helpers, each of which
 * appends zero or more "property: value;" pieces to one shared StringBuilder. Numeric attributes
 * go through ParseLength or AddDimension, while color, URL and font-face text is copied after a
 * character filter. Table cells also read cellpadding, border and bordercolor from their nearest
 * table ancestor, and an empty builder yields null rather than an empty string.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Dom;
    using AngleSharp.Html.Construction;
    using AngleSharp.Html.Dom;
    using AngleSharp.Text;
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Produces the presentational hint declarations prescribed for HTML
    /// attributes. See
    /// https://html.spec.whatwg.org/multipage/rendering.html#the-hidden-attribute-and-its-interaction-with-css
    /// </summary>
    internal static class PresentationalHints
    {
        /// <summary>
        /// Indexed by HTML font size level minus one, so level 1 maps to x-small, level 3 (the
        /// base) to medium and level 7 to 48px. AddFontHints clamps levels to 1..7 before indexing.
        /// </summary>
        private static readonly String[] FontSizes = new String[7] { "x-small", "small", "medium", "large", "x-large", "xx-large", "48px" };

        /// <summary>
        /// Determines whether the document is in quirks mode or has a
        /// compatibility mode document mode.
        /// </summary>
        public static Boolean IsQuirksMode(IDocument document)
        {
            // A document built by the HTML parser reports its quirks state directly. Any other
            // document falls back to its compatMode string, and a null document gives false
            // because null never equals BackCompat.
            return document is IConstructableDocument cd ? cd.QuirksMode == QuirksMode.On : document?.CompatMode == "BackCompat";
        }

        /// <summary>
        /// Gets the presentational hint declarations for the given element, or
        /// null if no hint applies.
        /// </summary>
        public static String? GetDeclarations(IElement element)
        {
            // Non-HTML elements, such as SVG ones, get no hints, even in quirks mode.
            if (element is not IHtmlElement)
            {
                return null;
            }

            // Every helper appends complete declarations ending in a semicolon with no separator,
            // so the result reads like "width: 100px;height: 50px;".
            var hints = new StringBuilder();

            // Quirks defaults go in first, so for a quirks-mode img with align=left the
            // margin-right from here comes before the float from AddImageAlign.
            if (IsQuirksMode(element.Owner!))
            {
                AddQuirks(hints, element);
            }

            // Most cases read only the element's own attributes, so an element without any can
            // stop here. td and th continue because AddTableCellHints takes padding and border
            // from the enclosing table.
            if (element.Attributes.Length == 0 && element.LocalName is not "td" and not "th")
            {
                return hints.Length > 0 ? hints.ToString() : null;
            }

            // Local names are compared exactly, and elements not listed below get only the quirks
            // hints, if any.
            switch (element.LocalName)
            {
                case "img":
                case "embed":
                case "object":
                    // Image-like elements keep zero sizes (ignoreZero false), so width="0" becomes
                    // "width: 0px;".
                    AddDimension(hints, element, "width", "width", false);
                    AddDimension(hints, element, "height", "height", false);
                    AddImageSpacing(hints, element);
                    AddImageAlign(hints, element);
                    break;
                case "video":
                case "iframe":
                    AddDimension(hints, element, "width", "width", false);
                    AddDimension(hints, element, "height", "height", false);
                    AddImageSpacing(hints, element);

                    // Only "0" or "no" removes the frame border; "no" is compared ignoring case
                    // after trimming.
                    if (element.GetAttribute("frameborder")?.Trim() is { } frameborder && (frameborder == "0" || frameborder.Isi("no")))
                    {
                        hints.Append("border: 0;");
                    }

                    break;
                case "input":
                    // Only image buttons take the image size, spacing and align hints; other input
                    // types stop here.
                    if (!element.GetAttribute("type").Isi("image"))
                    {
                        break;
                    }

                    AddDimension(hints, element, "width", "width", false);
                    AddDimension(hints, element, "height", "height", false);
                    AddImageSpacing(hints, element);
                    AddImageAlign(hints, element);
                    break;
                case "table":
                    // Table and cell widths pass ignoreZero true, so width="0" adds nothing, while
                    // height="0" still gives "height: 0px;".
                    AddDimension(hints, element, "width", "width", true);
                    AddDimension(hints, element, "height", "height", false);
                    AddColor(hints, element, "bgcolor", "background-color");
                    AddBackground(hints, element);
                    AddTableAlign(hints, element);
                    // cellspacing goes through ParseLength, so cellspacing="4" gives
                    // "border-spacing: 4px;" and a value starting with a non-digit gives nothing.
                    AddLength(hints, element, "cellspacing", "border-spacing");
                    AddTableBorder(hints, element);
                    break;
                case "td":
                case "th":
                    AddDimension(hints, element, "width", "width", true);
                    AddDimension(hints, element, "height", "height", false);
                    AddColor(hints, element, "bgcolor", "background-color");
                    AddBackground(hints, element);
                    AddCellAlign(hints, element);
                    AddTableCellHints(hints, element);

                    // nowrap is a boolean attribute: its presence alone adds the hint, whatever
                    // its value.
                    if (element.HasAttribute("nowrap"))
                    {
                        hints.Append("white-space: nowrap;");
                    }

                    break;
                case "tr":
                    AddDimension(hints, element, "height", "height", false);
                    AddColor(hints, element, "bgcolor", "background-color");
                    AddBackground(hints, element);
                    AddCellAlign(hints, element);
                    break;
                case "thead":
                case "tbody":
                case "tfoot":
                    AddColor(hints, element, "bgcolor", "background-color");
                    AddBackground(hints, element);
                    AddCellAlign(hints, element);
                    break;
                case "col":
                case "colgroup":
                    AddDimension(hints, element, "width", "width", false);
                    break;
                case "hr":
                    AddDimension(hints, element, "width", "width", false);
                    AddRuleHints(hints, element);
                    break;
                case "body":
                    AddColor(hints, element, "bgcolor", "background-color");
                    AddColor(hints, element, "text", "color");
                    AddBackground(hints, element);
                    // A present marginheight/marginwidth is taken over the topmargin-style attributes.
                    AddLength(hints, element, element.HasAttribute("marginheight") ? "marginheight" : "topmargin", "margin-top");
                    AddLength(hints, element, element.HasAttribute("marginheight") ? "marginheight" : "bottommargin", "margin-bottom");
                    AddLength(hints, element, element.HasAttribute("marginwidth") ? "marginwidth" : "leftmargin", "margin-left");
                    AddLength(hints, element, element.HasAttribute("marginwidth") ? "marginwidth" : "rightmargin", "margin-right");
                    break;
                case "font":
                    AddColor(hints, element, "color", "color");
                    AddFontHints(hints, element);
                    break;
                case "div":
                    // div shares the table-cell alignment with -webkit- prefixed values, while
                    // headings and p below get plain text-align values.
                    AddBlockAlign(hints, element, true);
                    break;
                case "h1":
                case "h2":
                case "h3":
                case "h4":
                case "h5":
                case "h6":
                case "p":
                    AddBlockAlign(hints, element, false);
                    break;
                case "ul":
                case "ol":
                case "li":
                    AddListType(hints, element);
                    break;
            }

            return hints.Length > 0 ? hints.ToString() : null;
        }

        /// <summary>
        /// Quirks mode hints: https://html.spec.whatwg.org/multipage/rendering.html#the-input-element-as-a-text-entry-widget
        /// (and the tables / line layout exceptions).
        /// </summary>
        private static void AddQuirks(StringBuilder hints, IElement element)
        {
            // Only the five names below get quirks defaults; every other element adds nothing
            // here.
            switch (element.LocalName)
            {
                case "table":
                    // Sets these inheritable font and text properties to fixed keywords on the
                    // table itself, so values set on its ancestors are replaced at the table.
                    hints.Append("white-space: normal; line-height: normal; font-weight: normal; font-size: medium; font-variant: normal; font-style: normal; text-align: start;");
                    // The table's color comes from the body's text attribute. With no body, the
                    // table's own text attribute is read instead, which adds nothing when it is
                    // absent.
                    AddColor(hints, element.Owner!.Body ?? element, "text", "color");
                    break;
                case "form":
                    hints.Append("margin-bottom: 1em;");
                    break;
                case "textarea":
                    hints.Append("box-sizing: border-box;");
                    break;
                case "input":
                    if (!element.GetAttribute("type").Isi("image"))
                    {
                        // Every input except an image button gets border-box sizing in quirks
                        // mode.
                        hints.Append("box-sizing: border-box;");
                    }

                    break;
                case "img":
                    // align=left adds a 3px right margin and align=right a 3px left margin. The
                    // comparison ignores case, but the attribute value is not trimmed here.
                    if (element.GetAttribute("align").Isi("left"))
                    {
                        hints.Append("margin-right: 3px;");
                    }
                    else if (element.GetAttribute("align").Isi("right"))
                    {
                        hints.Append("margin-left: 3px;");
                    }

                    break;
            }
        }

        /// <summary>
        /// Appends nothing when the attribute is absent or ParseLength rejects it, so each call
        /// adds at most one declaration.
        /// </summary>
        private static void AddLength(StringBuilder hints, IElement element, String attribute, String property)
        {
            var value = ParseLength(element.GetAttribute(attribute));

            if (value is not null)
            {
                hints.Append(property).Append(": ").Append(value).Append(';');
            }
        }

        /// <summary>
        /// Parses a non-negative integer as a percentage (if it has a %) or a
        /// number of pixels; http://www.whatwg.org/specs/web-apps/current-work/multipage/rendering.html#rendering
        /// </summary>
        private static String? ParseLength(String? value)
        {
            // Only surrounding whitespace is removed. For " 50%abc" the scan finds the digits
            // "50", sees '%', and returns "50%".
            value = value?.Trim();

            if (String.IsNullOrEmpty(value))
            {
                return null;
            }

            var n = 0;

            while (n < value.Length && value[n].IsDigit())
            {
                n++;
            }

            // A value that doesn't start with a digit, such as "-5" or "px", is rejected. Signs
            // are never accepted, so every result is non-negative.
            if (n == 0)
            {
                return null;
            }

            // Anything after the digits other than a directly following '%' is ignored, so "12.5"
            // gives "12px" and "8 %" gives "8px".
            return value[..n] + (n < value.Length && value[n] == '%' ? "%" : "px");
        }

        private static void AddBackground(StringBuilder hints, IElement element)
        {
            var url = element.GetAttribute("background")?.Trim();

            // The URL is placed between double quotes inside url(). Any value containing a quote,
            // backslash, newline, semicolon or brace is dropped as a whole rather than altered.
            if (url is { Length: > 0 } && url.IndexOfAny(new Char[] { '"', '\\', '\n', ';', '{', '}' }) < 0)
            {
                hints.Append("background-image: url(\"").Append(url).Append("\");");
            }
        }

        /// <summary>
        /// Cellpadding and border hints of table cells; http://www.whatwg.org/specs/web-apps/current-work/multipage/rendering.html#tables-2
        /// </summary>
        private static void AddTableCellHints(StringBuilder hints, IElement cell)
        {
            // Walks up through ancestors such as tr and tbody to the nearest table element; a cell
            // outside any table gets no padding or border hints.
            IElement? table = cell.ParentElement;

            while (table is not null && table.LocalName != "table")
            {
                table = table.ParentElement;
            }

            if (table is null)
            {
                return;
            }

            var padding = ParseLength(table.GetAttribute("cellpadding"));

            if (padding is not null)
            {
                // cellpadding is always applied in pixels: ParseLength's unit is stripped and px
                // appended, so cellpadding="10%" still gives "padding: 10px;".
                hints.Append("padding: ").Append(padding.TrimEnd('%', 'p', 'x')).Append("px;");
            }

            // A border attribute on the table draws a 1px inset border on each cell unless it
            // parses to zero. A value ParseLength rejects, such as an empty string, leaves border
            // null, which matches neither zero form, so the cell border is still added.
            if (table.HasAttribute("border"))
            {
                var border = ParseLength(table.GetAttribute("border"));

                if (border != "0px" && border != "0%")
                {
                    hints.Append("border: 1px inset ").Append(GetBorderColor(table)).Append(';');
                }
            }
        }

        private static void AddTableBorder(StringBuilder hints, IElement table)
        {
            if (table.HasAttribute("border"))
            {
                // A present but unparsable border, such as border="", defaults to 1px.
                var border = ParseLength(table.GetAttribute("border")) ?? "1px";

                // Percentages are replaced by 1px, so without bordercolor, border="3" gives
                // "border: 3px outset gray;" and border="50%" gives "border: 1px outset gray;".
                hints.Append("border: ").Append(border.EndsWith("%") ? "1px" : border).Append(" outset ").Append(GetBorderColor(table)).Append(';');
            }
        }

        private static String GetBorderColor(IElement table)
        {
            var bordercolor = table.GetAttribute("bordercolor")?.Trim();

            // The color text is copied as it is unless it contains a semicolon, brace or bang; an
            // empty or rejected value falls back to gray.
            return bordercolor is { Length: > 0 } && bordercolor.IndexOfAny(new Char[] { ';', '{', '}', '!' }) < 0 ? bordercolor : "gray";
        }

        /// <summary>
        /// http://www.whatwg.org/specs/web-apps/current-work/multipage/rendering.html#tables-2
        /// </summary>
        private static void AddTableAlign(StringBuilder hints, IElement table)
        {
            // The value is trimmed and lowercased, so " Center " matches. Left and right tables
            // float, while a centered one is centered by auto side margins, not by text-align.
            switch (table.GetAttribute("align")?.Trim().ToLowerInvariant())
            {
                case "left":
                    hints.Append("float: left;");
                    break;
                case "right":
                    hints.Append("float: right;");
                    break;
                case "center":
                case "middle":
                    hints.Append("margin-left: auto; margin-right: auto;");
                    break;
            }
        }

        private static void AddCellAlign(StringBuilder hints, IElement element)
        {
            // Horizontal alignment uses the -webkit- prefix for left, right and center; justify
            // stays unprefixed.
            AddBlockAlign(hints, element, true);

            var valign = element.GetAttribute("valign")?.Trim().ToLowerInvariant();

            // Only these four valign keywords are copied; any other value adds nothing.
            if (valign is "top" or "middle" or "bottom" or "baseline")
            {
                hints.Append("vertical-align: ").Append(valign).Append(';');
            }
        }

        private static void AddBlockAlign(StringBuilder hints, IElement element, Boolean moveBlocks)
        {
            // Table parts and div use the prefixed keywords. Headings and paragraphs pass false
            // and get plain left, right or center.
            var prefix = moveBlocks ? "-webkit-" : String.Empty;
            var align = element.GetAttribute("align")?.Trim().ToLowerInvariant();

            switch (align)
            {
                case "left":
                    hints.Append("text-align: ").Append(prefix).Append("left;");
                    break;
                case "right":
                    hints.Append("text-align: ").Append(prefix).Append("right;");
                    break;
                case "center":
                case "middle":
                    hints.Append("text-align: ").Append(prefix).Append("center;");
                    break;
                case "justify":
                    // justify never takes the prefix, whatever moveBlocks is.
                    hints.Append("text-align: justify;");
                    break;
            }
        }

        /// <summary>
        /// http://www.whatwg.org/specs/web-apps/current-work/multipage/rendering.html#images-3
        /// </summary>
        private static void AddImageSpacing(StringBuilder hints, IElement element)
        {
            // hspace sets both horizontal margins and vspace both vertical ones, so hspace="5"
            // gives "margin-left: 5px;margin-right: 5px;".
            AddLength(hints, element, "hspace", "margin-left");
            AddLength(hints, element, "hspace", "margin-right");
            AddLength(hints, element, "vspace", "margin-top");
            AddLength(hints, element, "vspace", "margin-bottom");

            // iframes take the hspace and vspace margins but not the border attribute.
            if (element.LocalName != "iframe")
            {
                var border = ParseLength(element.GetAttribute("border"));

                // A percentage border is ignored here, while a pixel value such as border="2"
                // gives "border: 2px solid;".
                if (border is not null && !border.EndsWith("%"))
                {
                    hints.Append("border: ").Append(border).Append(" solid;");
                }
            }
        }

        private static void AddImageAlign(StringBuilder hints, IElement element)
        {
            // Keywords are trimmed and lowercased. bottom and baseline share one result, and the
            // abs variants map to the plain CSS keywords.
            switch (element.GetAttribute("align")?.Trim().ToLowerInvariant())
            {
                case "left":
                    hints.Append("float: left;");
                    break;
                case "right":
                    hints.Append("float: right;");
                    break;
                case "top":
                    hints.Append("vertical-align: top;");
                    break;
                case "bottom":
                case "baseline":
                    hints.Append("vertical-align: baseline;");
                    break;
                case "middle":
                    hints.Append("vertical-align: -webkit-baseline-middle;");
                    break;
                case "absmiddle":
                    hints.Append("vertical-align: middle;");
                    break;
                case "texttop":
                    hints.Append("vertical-align: text-top;");
                    break;
                case "absbottom":
                    hints.Append("vertical-align: bottom;");
                    break;
            }
        }

        private static void AddRuleHints(StringBuilder hints, IElement rule)
        {
            // Rule alignment works through margins: the aligned side gets 0 and the other side
            // auto.
            switch (rule.GetAttribute("align")?.Trim().ToLowerInvariant())
            {
                case "left":
                    hints.Append("margin-left: 0; margin-right: auto;");
                    break;
                case "right":
                    hints.Append("margin-left: auto; margin-right: 0;");
                    break;
                case "center":
                    hints.Append("margin-left: auto; margin-right: auto;");
                    break;
            }

            // color takes precedence over noshade. With a color, the rule is solid and both its
            // color and background use the attribute text; only without color does noshade give
            // the gray solid rule.
            if (rule.HasAttribute("color"))
            {
                hints.Append("border-style: solid;");
                AddColor(hints, rule, "color", "color");
                AddColor(hints, rule, "color", "background-color");
            }
            else if (rule.HasAttribute("noshade"))
            {
                hints.Append("border-style: solid; background-color: gray; border-color: gray;");
            }

            // NumberStyles.None accepts digits only, so "+3" or "3px" fail and add nothing; zero
            // is skipped as well.
            if (Int32.TryParse(rule.GetAttribute("size")?.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out var size) && size > 0)
            {
                // size=1 collapses the rule to no height and no bottom border. Otherwise the
                // height is size minus 2, so size=5 gives "height: 3px;" and size=2 gives 0px.
                hints.Append(size == 1 ? "border-bottom-width: 0; height: 0;" : $"height: {size - 2}px;");
            }
        }

        private static void AddFontHints(StringBuilder hints, IElement font)
        {
            var size = font.GetAttribute("size")?.Trim();

            if (size is { Length: > 0 })
            {
                // A leading + or - makes the size relative to the base level 3.
                var relative = size[0] == '+' || size[0] == '-';

                // Only digits may follow the optional sign, so "+" alone or "+1.5" fails and adds
                // no font-size.
                if (Int32.TryParse(relative ? size[1..] : size, NumberStyles.None, CultureInfo.InvariantCulture, out var number))
                {
                    // Clamped to 1..7: "+2" gives level 5 (x-large), "-5" gives -2 clamped to 1
                    // (x-small), and "9" gives 7 (48px).
                    var level = Math.Min(7, Math.Max(1, relative ? (size[0] == '+' ? 3 + number : 3 - number) : number));
                    hints.Append("font-size: ").Append(FontSizes[level - 1]).Append(';');
                }
            }

            var face = font.GetAttribute("face")?.Trim();

            // The face list is copied verbatim, commas included, unless it has a semicolon, brace,
            // bang or backslash.
            if (face is { Length: > 0 } && face.IndexOfAny(new Char[] { ';', '{', '}', '!', '\\' }) < 0)
            {
                hints.Append("font-family: ").Append(face).Append(';');
            }
        }

        private static void AddListType(StringBuilder hints, IElement element)
        {
            var type = element.GetAttribute("type")?.Trim();

            // Single-character types are matched with case, since a and A, or i and I, select
            // different counters. The bullet keywords are matched without case and emitted
            // lowercased, so "Square" gives square.
            var keyword = type switch
            {
                "1" => "decimal",
                "a" => "lower-alpha",
                "A" => "upper-alpha",
                "i" => "lower-roman",
                "I" => "upper-roman",
                _ => type?.ToLowerInvariant() is "circle" or "disc" or "square" or "none" ? type!.ToLowerInvariant() : null,
            };

            if (keyword is not null)
            {
                hints.Append("list-style-type: ").Append(keyword).Append(';');
            }
        }

        /// <summary>
        /// http://www.whatwg.org/specs/web-apps/current-work/multipage/rendering.html#tables-2
        /// </summary>
        private static void AddDimension(StringBuilder hints, IElement element, String attribute, String property, Boolean ignoreZero)
        {
            // An absent attribute adds nothing. Unlike ParseLength, fractional values are kept
            // here.
            var raw = element.GetAttribute(attribute);

            if (raw is null)
            {
                return;
            }

            // Leading whitespace is allowed; zero dimensions are ignored for
            // table sizes but honored for images.
            var index = 0;

            while (index < raw.Length && raw[index].IsSpaceCharacter())
            {
                index++;
            }

            var start = index;

            // Digits and dots are collected together and validated by Double.TryParse, so "12.5%"
            // gives 12.5 with a % unit, while "1.2.3" or a lone "." adds nothing.
            while (index < raw.Length && (raw[index].IsDigit() || raw[index] == '.'))
            {
                index++;
            }

            Double number = 0;
            // AllowDecimalPoint with the invariant culture permits no sign, exponent or thousands
            // separator, and index > start rules out an empty number.
            var valid = index > start && Double.TryParse(raw[start..index], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number);

            if (!valid || (ignoreZero && number == 0))
            {
                return;
            }

            // Only a '%' right after the number selects percent. Any other trailing text, such as
            // "px" or "em", leaves pixels, so "10em" gives 10px.
            var unit = index < raw.Length && raw[index] == '%' ? "%" : "px";

            // Invariant formatting keeps the dot separator and drops trailing zeros, so "100.50"
            // is written as 100.5px.
            hints.Append(property).Append(": ").Append(number.ToString(CultureInfo.InvariantCulture)).Append(unit).Append(';');
        }

        private static void AddColor(StringBuilder hints, IElement element, String attribute, String property)
        {
            var color = element.GetAttribute(attribute)?.Trim();

            // No color syntax is checked: any trimmed, non-empty text without a semicolon, brace
            // or bang is copied, so bgcolor="#ff0" gives "background-color: #ff0;".
            if (color is { Length: > 0 } && color.IndexOfAny(new Char[] { ';', '{', '}', '!' }) < 0)
            {
                hints.Append(property).Append(": ").Append(color).Append(';');
            }
        }
    }
}
