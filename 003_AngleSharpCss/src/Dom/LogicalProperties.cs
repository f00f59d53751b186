/*
 * Rewrites the logical box properties of one declaration block, meaning block and inline sides and
 * sizes, as physical properties. Two lookup tables name the logical properties. Sides gives each
 * one a physical prefix, a logical side and a suffix, and Sizes gives a min or max prefix and an
 * axis. Apply collects the logical declarations and reads writing-mode and direction from the same
 * block. It then builds each physical name and lets cascade order decide whether the new
 * declaration replaces an existing physical one.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Css.Values;
    using AngleSharp.Text;
    using System;
    using System.Collections.Generic;

    static class LogicalProperties
    {
        /// <summary>
        /// One entry of the side table. The physical name is Prefix, then the side mapped to top,
        /// right, bottom or left, then Suffix.
        /// </summary>
        private readonly struct SideMapping
        {
            public SideMapping(String prefix, String side, String suffix)
            {
                Prefix = prefix;
                Side = side;
                Suffix = suffix;
            }

            public String Prefix { get; }
            public String Side { get; }
            public String Suffix { get; }
        }

        /// <summary>
        /// One entry of the size table. Prefix is empty, min- or max-, and IsInline tells whether
        /// the property runs along the inline axis.
        /// </summary>
        private readonly struct SizeMapping
        {
            public SizeMapping(String prefix, Boolean isInline)
            {
                Prefix = prefix;
                IsInline = isInline;
            }

            public String Prefix { get; }
            public Boolean IsInline { get; }
        }

        private static readonly Dictionary<String, SideMapping> Sides = CreateSides();

        private static readonly Dictionary<String, SizeMapping> Sizes = new Dictionary<String, SizeMapping>(StringComparer.OrdinalIgnoreCase)
        {
            { PropertyNames.InlineSize, new SizeMapping("", true) },
            { PropertyNames.BlockSize, new SizeMapping("", false) },
            { PropertyNames.MinInlineSize, new SizeMapping("min-", true) },
            { PropertyNames.MinBlockSize, new SizeMapping("min-", false) },
            { PropertyNames.MaxInlineSize, new SizeMapping("max-", true) },
            { PropertyNames.MaxBlockSize, new SizeMapping("max-", false) }
        };

        /// <summary>
        /// Rewrites the logical properties of the declaration block as their
        /// physical counterparts, resolved against the block's values for
        /// `writing-mode` and `direction`.
        /// </summary>
        public static void Apply(CssStyleDeclaration declarations, ICssComputeContext context)
        {
            // Stays null until a logical property is found, so a block without any returns early
            // and never builds the order table.
            List<ICssProperty> logical = null;
            var list = declarations.GetLocalDeclarations();

            foreach (var declaration in list)
            {
                if (Sides.ContainsKey(declaration.Name) || Sizes.ContainsKey(declaration.Name))
                {
                    (logical ??= new List<ICssProperty>()).Add(declaration);
                }
            }

            if (logical is null)
            {
                return;
            }

            // Records the position of each declared name in the block, compared without regard to
            // case.
            var order = new Dictionary<String, Int32>(StringComparer.OrdinalIgnoreCase);

            foreach (var declaration in list)
            {
                // Taking order.Count before the insert gives each new name the next index. For
                // margin-left followed by inset-inline-start this gives 0 and 1.
                order[declaration.Name] = order.Count;
            }

            var writingMode = declarations.GetPropertyValue(PropertyNames.WritingMode);
            // Values starting with vertical, sideways or tb, in any case, count as vertical, for
            // example vertical-rl. Any other value counts as horizontal.
            var vertical = writingMode.StartsWith("vertical", StringComparison.OrdinalIgnoreCase) ||
                writingMode.StartsWith("sideways", StringComparison.OrdinalIgnoreCase) ||
                writingMode.StartsWith("tb", StringComparison.OrdinalIgnoreCase);
            // Only a -lr ending, as in vertical-lr or sideways-lr, puts block-start on the left.
            // Other vertical modes put it on the right.
            var blockFromLeft = writingMode.EndsWith("-lr", StringComparison.OrdinalIgnoreCase);
            // Inline order is reversed when exactly one of two things holds: direction is rtl, or
            // writing-mode is sideways-lr. With both, the two flips cancel out.
            var inlineReversed = declarations.GetPropertyValue(PropertyNames.Direction).Isi(CssKeywords.Rtl) !=
                writingMode.Isi("sideways-lr");

            foreach (var declaration in logical)
            {
                String targetName;

                if (Sides.TryGetValue(declaration.Name, out var mapping))
                {
                    // For margin-inline-start in horizontal rtl this gives margin-right. For
                    // border-block-end-color in vertical-rl it gives border-left-color.
                    targetName = mapping.Prefix + MapSide(mapping.Side, vertical, blockFromLeft, inlineReversed) + mapping.Suffix;
                }
                else
                {
                    var size = Sizes[declaration.Name];
                    // A size maps to width when its axis is inline in horizontal mode or block in
                    // vertical mode, and to height otherwise. For example, max-block-size in
                    // vertical-lr becomes max-width.
                    targetName = size.Prefix + (size.IsInline != vertical ? PropertyNames.Width : PropertyNames.Height);
                }

                ICssProperty existing = null;
                // The target is looked up only among the block's own declarations as they stood
                // before this loop started.
                var hasExisting = order.TryGetValue(targetName, out var existingOrder);

                if (hasExisting)
                {
                    existing = declarations.GetProperty(targetName);
                }

                // Cascade ordering resolves which declaration wins per CSS
                // Logical 1 §4: "when mixing logical and physical properties
                // specifying the same directional value, the cascade order
                // determines which value is used". Same-origin cascade order is
                // importance first, then source position.
                if (existing is not null && !(declaration.IsImportant == existing.IsImportant ? order[declaration.Name] > existingOrder : declaration.IsImportant))
                {
                    // The existing physical declaration is kept when it alone is important, or
                    // when both share importance and it comes later. An example is margin-left
                    // placed after margin-inline-start.
                    continue;
                }

                // The new declaration takes the converter and flags looked up for the physical
                // name, so its value is read as that property.
                var info = context.Context.GetDeclarationInfo(targetName);

                // A child value is computed before it is handed to the
                // target's converter.
                var value = declaration.RawValue is CssChildValue ? declaration.Compute(context).RawValue : declaration.RawValue;

                // The older physical entry is removed first so it does not stay beside its
                // replacement.
                if (existing is not null)
                {
                    declarations.RemoveProperty(existing);
                }

                // The physical copy keeps the importance of the logical declaration, and the
                // logical declaration itself is left in the block.
                declarations.AddProperty(new CssProperty(targetName, info.Converter, info.Flags, value, declaration.IsImportant));
            }
        }

        /// <summary>
        /// Any side other than the three named cases is treated as inline-end. For example,
        /// inline-end in vertical mode without reversal maps to bottom.
        /// </summary>
        private static String MapSide(String side, Boolean vertical, Boolean blockFromLeft, Boolean inlineReversed) => side switch
        {
            "block-start" => vertical ? (blockFromLeft ? PropertyNames.Left : PropertyNames.Right) : PropertyNames.Top,
            "block-end" => vertical ? (blockFromLeft ? PropertyNames.Right : PropertyNames.Left) : PropertyNames.Bottom,
            "inline-start" => vertical ? (inlineReversed ? PropertyNames.Bottom : PropertyNames.Top) : (inlineReversed ? PropertyNames.Right : PropertyNames.Left),
            _ => vertical ? (inlineReversed ? PropertyNames.Top : PropertyNames.Bottom) : (inlineReversed ? PropertyNames.Left : PropertyNames.Right),
        };

        /// <summary>
        /// Builds the side table. Each group adds four keys of the form logical prefix, side and
        /// suffix. For example, border- with -width adds border-inline-start-width with the parts
        /// border-, inline-start and -width.
        /// </summary>
        private static Dictionary<String, SideMapping> CreateSides()
        {
            var sides = new Dictionary<String, SideMapping>(StringComparer.OrdinalIgnoreCase);

            void AddGroup(String logicalPrefix, String physicalPrefix, String suffix)
            {
                foreach (var side in new[] { "block-start", "block-end", "inline-start", "inline-end" })
                {
                    sides[logicalPrefix + side + suffix] = new SideMapping(physicalPrefix, side, suffix);
                }
            }

            AddGroup("margin-", "margin-", "");
            AddGroup("padding-", "padding-", "");
            // Inset sides have no physical prefix, so inset-block-start maps to top in horizontal
            // mode.
            AddGroup("inset-", "", "");
            AddGroup("scroll-margin-", "scroll-margin-", "");
            AddGroup("scroll-padding-", "scroll-padding-", "");
            // The three border groups share the border- prefix and differ only by suffix, so
            // together they add twelve distinct keys.
            AddGroup("border-", "border-", "-width");
            AddGroup("border-", "border-", "-style");
            AddGroup("border-", "border-", "-color");

            return sides;
        }
    }
}
