/*
 * Chooses which image URL an img element should load. Each source popped from the element's
 * sources is checked against its declared type and media query. The first one whose srcset yields
 * a candidate wins; otherwise the element's own srcset and src are tried. SelectCandidate turns
 * every srcset entry into a URL and a pixel density, taking width descriptors relative to the slot
 * width from sizes or the viewport. It picks the lowest density that still covers the device's
 * pixel ratio. Resolve makes the winner absolute against the element's base URL.
 */
using AngleSharp;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Generic;
using System.Text;

namespace AngleSharp.Dom
{
    /// <summary>
    /// Provides image source resolution helpers for OM elements such as <see cref="IHtmlImageElement"/>.
    /// </summary>
    public static class ImageSourceExtensions
    {
        /// <summary>
        /// Whitespace used to find the last separator in a sizes entry that does not end with a
        /// parenthesis.
        /// </summary>
        private static readonly Char[] _whitespace = new[] { ' ', '\t', '\n', '\r', '\u000C' };

        /// <summary>
        /// Returns the effective source to use for the specified image element.
        /// </summary>
        /// <param name="img">The image element.</param>
        /// <returns>The effective image source, or <c>null</c> when no suitable source is available.</returns>
        public static ImageSourceSelection GetImageSource(this IHtmlImageElement img)
        {
            var context = img.Owner?.Context;
            // Falls back to a default device when the element has no owner context or the context
            // registers no render device.
            var device = context?.GetService<IRenderDevice>() ?? new DefaultRenderDevice();
            return img.GetImageSource(device);
        }

        /// <summary>
        /// Returns the effective source to use for the specified image element.
        /// </summary>
        /// <param name="img">The image element.</param>
        /// <param name="device">The render device used for descriptor evaluation.</param>
        /// <returns>The effective image source, or <c>null</c> when no suitable source is available.</returns>
        public static ImageSourceSelection GetImageSource(this IHtmlImageElement img, IRenderDevice device)
        {
            if (img is null)
            {
                throw new ArgumentNullException(nameof(img));
            }

            if (device is null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            // May be null for a detached element; the helpers below then skip type checks and
            // treat every media query as matching.
            var context = img.Owner?.Context;
            var sources = img.GetSources();

            // Sources are tried until one yields a candidate; a matching source whose srcset gives
            // nothing does not stop the loop.
            while (sources.Count > 0)
            {
                var source = sources.Pop();
                var type = source.Type;
                var media = source.Media;

                // A declared type needs a registered image resource service to pass. With no
                // context the lookup is null, so any typed source is skipped.
                if (!string.IsNullOrEmpty(type) && context?.GetResourceService<Media.IImageInfo>(type) is null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(media) || Matches(context, media, device))
                {
                    if (SelectCandidate(source.SourceSet, source.Sizes, null, context, device) is (string url, double density))
                    {
                        return Resolve(img, url, density);
                    }
                }
            }

            // Src is passed so it can act as a 1x candidate when the element's srcset has none.
            var src = img.GetAttribute(AttributeNames.Src);

            if (SelectCandidate(img.SourceSet, img.Sizes, src, context, device) is (string selectedSource, double selectedDensity))
            {
                return Resolve(img, selectedSource, selectedDensity);
            }

            return null;
        }

        private static ImageSourceSelection Resolve(IHtmlImageElement img, string source, double density)
        {
            var baseUrl = img.BaseUrl;
            var url = baseUrl is not null ? new Url(baseUrl, source) : new Url(source);
            // An invalid URL returns null rather than moving on to another candidate.
            return !url.IsInvalid ? new ImageSourceSelection(url, density) : null;
        }

        private static KeyValuePair<string, double>? SelectCandidate(
            string srcset,
            string sizes,
            string src,
            IBrowsingContext context,
            IRenderDevice device)
        {
            // Each entry pairs a candidate URL with its effective pixel density.
            var candidates = new List<KeyValuePair<string, double>>();
            // Computed at most once, on the first width descriptor, and shared by all candidates.
            double? sourceSize = null;
            var hasWidthDescriptor = false;
            var hasDensityDescriptor = false;

            foreach (var candidate in ParseSourceSet(srcset))
            {
                // A candidate with no usable descriptor counts as 1x. If it has several, the last
                // 'w' or 'x' descriptor decides.
                var density = 1.0;

                foreach (var descriptor in candidate.Descriptors)
                {
                    // ParseSourceSet drops descriptors shorter than two characters, so a number
                    // and a unit letter are always present; other units are ignored.
                    var number = descriptor.Substring(0, descriptor.Length - 1);
                    var unit = descriptor[^1];

                    switch (unit)
                    {
                        case 'w':
                            sourceSize ??= GetSourceSize(sizes, context, device);
                            // Density is the image width over the slot width, e.g. "800w" with a
                            // 400px slot gives 2. A non-positive slot width gives 1.
                            density = sourceSize > 0
                                ? TextExtensions.ToDouble(number) / sourceSize.Value
                                : 1;
                            hasWidthDescriptor = true;
                            break;
                        case 'x':
                            density = TextExtensions.ToDouble(number, 1);
                            break;
                    }
                }

                // Set when any candidate ends up at exactly 1, whether from an 'x' descriptor, no
                // descriptor, or a width that equals the slot.
                hasDensityDescriptor |= density == 1;
                candidates.Add(new(candidate.Url, density));
            }

            // Src is added only when no width descriptors were seen and no candidate already sits
            // at density 1. With an empty srcset it becomes the only candidate.
            if (!string.IsNullOrEmpty(src) && !hasWidthDescriptor && !hasDensityDescriptor)
            {
                candidates.Add(new(src, 1));
            }

            if (candidates.Count == 0)
            {
                return null;
            }

            // Device pixel ratio relative to 96 dpi, e.g. 192 dpi gives 2; a non-positive
            // resolution counts as 1.
            var resolution = device.Resolution > 0 ? device.Resolution / 96d : 1;
            KeyValuePair<string, double>? best = null;
            var fallback = candidates[0];

            for (var i = 0; i < candidates.Count; i++)
            {
                var candidate = candidates[i];

                // Keeps the smallest density at or above the ratio, the earlier one on ties. With
                // ratio 2 and densities 1, 1.5, 3, 4 this selects 3.
                if (candidate.Value >= resolution && (!best.HasValue || candidate.Value < best.Value.Value))
                {
                    best = candidate;
                }

                // Tracks the densest candidate for when none reaches the ratio.
                if (candidate.Value > fallback.Value)
                {
                    fallback = candidate;
                }
            }

            return best ?? fallback;
        }

        private static double GetSourceSize(string sizes, IBrowsingContext context, IRenderDevice device)
        {
            if (!string.IsNullOrEmpty(sizes))
            {
                // Entries are split only at commas outside parentheses, so commas inside media
                // conditions or functions stay together.
                var candidates = SplitTopLevel(sizes);

                for (var i = 0; i < candidates.Count; i++)
                {
                    var candidate = candidates[i].Trim();
                    SplitSize(candidate, out var media, out var length);

                    // Takes the first entry whose media is empty or matches and whose length
                    // converts, skipping entries that resolve to zero or less.
                    if (length.Length > 0 && (media.Length == 0 || Matches(context, media, device)) &&
                        AngleSharp.Css.Converters.ValueConverterExtensions.Convert(ValueConverters.LengthConverter, length) is { } value)
                    {
                        var size = AngleSharp.Css.Dom.CssValueExtensions.AsPx(value, device, RenderMode.Horizontal);

                        if (size > 0)
                        {
                            return size;
                        }
                    }
                }
            }

            // Used when sizes is empty or no entry qualifies.
            return device.ViewPortWidth;
        }

        private static Boolean Matches(IBrowsingContext context, String media, IRenderDevice device)
        {
            if (context is null)
            {
                return true;
            }

            var list = new Css.Dom.MediaList(context);
            list.SetMediaText(media, false);
            // The parsed media list is evaluated against the device.
            return list.Validate(device);
        }

        private static void SplitSize(String size, out String media, out String length)
        {
            media = String.Empty;
            length = String.Empty;

            // A trailing parenthesis means either a functional length such as calc(...) or an
            // entry that is only a media condition.
            if (size.EndsWith(")", StringComparison.Ordinal))
            {
                // is really a sequence of media features?
                Int32 count = 0;

                // Scans backwards, counting parentheses, to find the opening parenthesis that
                // matches the final one.
                for (var i = size.Length - 1; i >= 0; i--)
                {
                    if (size[i] == ')')
                    {
                        count++;
                    }
                    else if (size[i] == '(')
                    {
                        if (--count == 0)
                        {
                            var start = i;

                            // Extends over the function name, so "(min-width: 600px) calc(100vw -
                            // 20px)" gives media "(min-width: 600px)" and length "calc(100vw -
                            // 20px)".
                            while (start > 0 && (Char.IsLetterOrDigit(size[start - 1]) || size[start - 1] == '-'))
                            {
                                start--;
                            }

                            // With no name before the parenthesis, e.g. "(max-width: 500px)", the
                            // length stays empty and GetSourceSize skips the entry.
                            if (start == i)
                            {
                                // no valid tag found; so it is only a media
                                media = size;
                            }
                            else
                            {
                                // valid tag found; there is a medium
                                media = size.Substring(0, start).Trim();
                                length = size.Substring(start);
                            }

                            break;
                        }
                    }
                }

                // subject to invalid syntax - just take it as a medium
                if (count > 0)
                {
                    // Count stays positive only when no matching opening parenthesis was found.
                    media = size;
                }
            }
            else
            {
                // Otherwise the length is the last whitespace-separated token, e.g. "(max-width:
                // 600px) 50vw" gives "50vw"; "100vw" alone is all length.
                var index = size.LastIndexOfAny(_whitespace);

                if (index < 0)
                {
                    length = size;
                }
                else
                {
                    media = size.Substring(0, index).Trim();
                    length = size.Substring(index + 1);
                }
            }
        }

        private static List<String> SplitTopLevel(String sizes)
        {
            var parts = new List<String>();
            // Depth tracks open parentheses so nested commas do not split.
            var depth = 0;
            var start = 0;

            for (var i = 0; i < sizes.Length; i++)
            {
                switch (sizes[i])
                {
                    case '(': depth++; break;
                    case ')': depth--; break;
                    case ',':
                        if (depth == 0)
                        {
                            parts.Add(sizes[start..i]);
                            start = i + 1;
                        }
                        break;
                }
            }

            // The final segment is always added, so an empty string yields one empty part and a
            // trailing comma yields an empty last part.
            parts.Add(sizes[start..]);

            return parts;
        }

        /// <summary>
        /// One parsed srcset entry: its URL and its raw descriptor tokens.
        /// </summary>
        private sealed class SourceSetEntry(String url, List<String> descriptors)
        {
            public String Url { get; } = url;

            public List<String> Descriptors { get; } = descriptors;
        }

        /// <summary>
        /// Yields entries lazily; a null srcset yields nothing.
        /// </summary>
        private static IEnumerable<SourceSetEntry> ParseSourceSet(String srcset)
        {
            if (srcset is null)
            {
                yield break;
            }

            var position = 0;

            while (position < srcset.Length)
            {
                // Skips whitespace and leftover commas between entries.
                while (position < srcset.Length && (srcset[position].IsSpaceCharacter() || srcset[position] == ','))
                {
                    position++;
                }

                var start = position;

                // The URL runs to the next whitespace, so commas inside it are kept.
                while (position < srcset.Length && !srcset[position].IsSpaceCharacter())
                {
                    position++;
                }

                // Only separators remained, so parsing ends.
                if (position == start)
                {
                    yield break;
                }

                var url = srcset[start..position];
                var descriptors = new List<String>();

                // A URL ending in a comma closes its entry without descriptors, e.g. "a.png, b.png
                // 2x" gives "a.png" with none.
                if (url.EndsWith(",", StringComparison.Ordinal))
                {
                    url = url.TrimEnd(',');
                }
                else
                {
                    var depth = 0;
                    var descriptor = new StringBuilder();

                    // Descriptor tokens split on whitespace and end at a comma, but only outside
                    // parentheses. The parentheses themselves are kept in the token.
                    while (position < srcset.Length)
                    {
                        var chr = srcset[position];

                        if (chr == '(')
                        {
                            depth++;
                        }
                        else if (chr == ')')
                        {
                            depth--;
                        }
                        else if (depth == 0 && (chr == ',' || chr.IsSpaceCharacter()))
                        {
                            if (descriptor.Length > 0)
                            {
                                descriptors.Add(descriptor.ToString());
                                descriptor.Clear();
                            }

                            if (chr == ',')
                            {
                                position++;
                                break;
                            }

                            position++;
                            continue;
                        }

                        descriptor.Append(chr);
                        position++;
                    }

                    if (descriptor.Length > 0)
                    {
                        descriptors.Add(descriptor.ToString());
                    }
                }

                if (url.Length > 0)
                {
                    // Tokens shorter than two characters are dropped because SelectCandidate reads
                    // a number followed by a unit letter.
                    descriptors.RemoveAll(static descriptor => descriptor.Length < 2);
                    yield return new(url, descriptors);
                }
            }
        }
    }
}
