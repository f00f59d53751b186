namespace AngleSharp.Io.Http
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// A parsed Cache-Control header.
    /// </summary>
    sealed class CacheControl
    {
        #region Properties

        public Boolean NoStore { get; private set; }

        public Boolean NoCache { get; private set; }

        public Boolean MustRevalidate { get; private set; }

        public Boolean Public { get; private set; }

        public Boolean OnlyIfCached { get; private set; }

        public Boolean MaxStaleAny { get; private set; }

        public TimeSpan? MaxAge { get; private set; }

        public TimeSpan? SMaxAge { get; private set; }

        public TimeSpan? MinFresh { get; private set; }

        public TimeSpan? MaxStale { get; private set; }

        #endregion

        #region Methods

        public static CacheControl Parse(IDictionary<string, string> headers)
        {
            var result = new CacheControl();
            var directive = HttpCachePolicy.GetHeader(headers, HeaderNames.CacheControl);

            if (String.IsNullOrEmpty(directive))
            {
                // HTTP/1.0 fallback.
                var pragma = HttpCachePolicy.GetHeader(headers, HeaderNames.Pragma);

                if (pragma?.IndexOf("no-cache", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    result.NoCache = true;
                }
            }
            else
            {
                foreach (var pair in Split(directive))
                {
                    result.Apply(pair.Key, pair.Value);
                }
            }

            return result;
        }

        private void Apply(String name, String value)
        {
            switch (name.ToLowerInvariant())
            {
                case "no-store": NoStore = true; break;
                case "no-cache": NoCache = true; break;
                case "must-revalidate":
                case "proxy-revalidate": MustRevalidate = true; break;
                case "public": Public = true; break;
                case "only-if-cached": OnlyIfCached = true; break;
                // A missing or unparsable argument turns max-age into zero, which makes the
                // response count as already stale. An unparsable min-fresh is left as null
                // instead.
                case "max-age": MaxAge = ParseSeconds(value) ?? TimeSpan.Zero; break;
                case "s-maxage": SMaxAge = ParseSeconds(value) ?? TimeSpan.Zero; break;
                case "min-fresh": MinFresh = ParseSeconds(value); break;
                case "max-stale":
                    MaxStale = ParseSeconds(value);
                    // A bare "max-stale" accepts any staleness. "max-stale=abc" sets neither
                    // MaxStale nor MaxStaleAny.
                    MaxStaleAny = value == null;
                    break;
            }
        }

        private static TimeSpan? ParseSeconds(String value)
        {
            // NumberStyles.None rejects signs, whitespace and decimals, so "-5", " 5" and "1.5"
            // all yield null. So does a value too large for Int64.
            if (value != null && Int64.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var seconds))
            {
                // Clamping to Int32.MaxValue seconds keeps huge declared values such as
                // 99999999999 within what TimeSpan can hold.
                return TimeSpan.FromSeconds(Math.Min(seconds, Int32.MaxValue));
            }

            return null;
        }

        private static IEnumerable<KeyValuePair<String, String>> Split(String value)
        {
            var index = 0;

            while (index < value.Length)
            {
                var start = index;
                var quoted = false;

                // Commas inside double quotes do not end an item, so `no-cache="a,b", max-age=5`
                // yields exactly two items.
                while (index < value.Length && (quoted || value[index] != ','))
                {
                    if (value[index] == '"')
                    {
                        quoted = !quoted;
                    }

                    index++;
                }

                var item = value.Substring(start, index - start).Trim();
                // This steps over the comma. At the end of the string it moves past Length, which
                // ends the outer loop.
                index++;

                // Empty items, as produced by ",," or a trailing comma, are dropped.
                if (item.Length > 0)
                {
                    var position = item.IndexOf('=');

                    if (position < 0)
                    {
                        yield return new KeyValuePair<String, String>(item, null);
                    }
                    else
                    {
                        var name = item.Substring(0, position).Trim();
                        // Trim('"') strips every leading and trailing quote, and escapes inside
                        // the quotes are not processed. An item like "=5" gives an empty name,
                        // which Apply ignores.
                        var argument = item.Substring(position + 1).Trim().Trim('"');
                        yield return new KeyValuePair<String, String>(name, argument);
                    }
                }
            }
        }

        #endregion
    }
}
