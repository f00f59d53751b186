/*
 * Holds the static rules behind HttpCache: case-insensitive header lookup, HTTP date parsing,
 * storability, freshness and age calculations, Vary matching, and building or merging entries. The
 * decisions re-parse Cache-Control from the stored headers on each call instead of keeping parsed
 * state. Age and freshness are derived from the Date, Age, Expires and Last-Modified headers, with
 * the entry's ResponseTime standing in when Date is missing. CreateEntry and Update fill new
 * header dictionaries, so an entry does not share a dictionary with a response or with an older
 * entry.
 */
namespace AngleSharp.Io.Http
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;

    /// <summary>
    /// Implements the storage and expiration rules of RFC-7234.
    /// </summary>
    static class HttpCachePolicy
    {
        /// <summary>
        /// Upper bound on the lifetime guessed from Last-Modified in GetFreshnessLifetime.
        /// </summary>
        private static readonly TimeSpan MaxHeuristicLifetime = TimeSpan.FromDays(7);
        /// <summary>
        /// "r" is the RFC 1123 layout. The other two accept the older RFC 850 and asctime date
        /// forms.
        /// </summary>
        private static readonly String[] DateFormats = new[]
        {
            "r",
            "dddd, dd-MMM-yy HH:mm:ss 'GMT'",
            "ddd MMM d HH:mm:ss yyyy",
        };

        /// <summary>
        /// Statuses that may be stored without explicit expiry and that may receive a heuristic
        /// lifetime.
        /// </summary>
        private static readonly HashSet<Int32> HeuristicallyCacheable = new HashSet<Int32>
        {
            200, 203, 204, 300, 301, 308, 404, 405, 410, 414, 501
        };

        /// <summary>
        /// Cookie headers are removed before a response is stored.
        /// </summary>
        private static readonly String[] UnstoredHeaders = new[] { HeaderNames.SetCookie, "Set-Cookie2" };
        /// <summary>
        /// Headers from a 304 that are not merged into the stored entry by Update.
        /// </summary>
        private static readonly String[] UnmergedHeaders = new[]
        {
            HeaderNames.ContentLength, HeaderNames.SetCookie, "Set-Cookie2",
            "Transfer-Encoding", HeaderNames.Connection, "Keep-Alive",
        };

        /// <summary>
        /// Gets the value of a header, ignoring character casing.
        /// </summary>
        public static String GetHeader(IDictionary<String, String> headers, String name)
        {
            if (headers == null)
            {
                return null;
            }

            // A direct lookup succeeds when the dictionary ignores case or the casing already
            // matches. Otherwise the keys are scanned one by one, and the first case-insensitive
            // match wins.
            if (headers.TryGetValue(name, out var value))
            {
                return value;
            }

            foreach (var header in headers)
            {
                if (header.Key.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return header.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses an HTTP date, accepting the historical formats as well.
        /// </summary>
        public static Boolean TryParseDate(String value, out DateTimeOffset result) =>
            DateTimeOffset.TryParseExact(
                value?.Trim(),
                DateFormats,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AllowLeadingWhite |
                DateTimeStyles.AllowTrailingWhite |
                DateTimeStyles.AllowInnerWhite |
                DateTimeStyles.AdjustToUniversal |
                DateTimeStyles.AssumeUniversal,
                out result);

        /// <summary>
        /// Determines whether a response may be stored at all.
        /// </summary>
        public static Boolean IsStorable(Request request, IDictionary<String, String> responseHeaders, HttpStatusCode status)
        {
            var code = (Int32)status;

            // 1xx responses, 304 and 206 are never stored.
            if (code < 200 || status == HttpStatusCode.NotModified || status == HttpStatusCode.PartialContent)
            {
                return false;
            }

            var control = CacheControl.Parse(responseHeaders);

            // "Vary: *" can never match a later request, so storing such a response would be
            // useless.
            if (control.NoStore || GetVary(responseHeaders).Contains("*"))
            {
                return false;
            }

            // When the request carried Authorization, the response must have public,
            // must-revalidate (or proxy-revalidate) or s-maxage to be stored.
            if (GetHeader(request.Headers, HeaderNames.Authorization) != null)
            {
                // Authorized responses may only be shared when explicitly granted.
                if (!control.Public && !control.MustRevalidate && control.SMaxAge == null)
                {
                    return false;
                }
            }

            // Other statuses need public, max-age or an Expires header. Expires only has to be
            // present here, not parseable. For example, a 302 with max-age=60 is stored, while a
            // plain 302 is not.
            if (!HeuristicallyCacheable.Contains(code) &&
                !control.Public &&
                control.MaxAge == null &&
                GetHeader(responseHeaders, HeaderNames.Expires) == null)
            {
                return false;
            }

            return true;
        }

        public static Boolean HasValidator(HttpCacheEntry entry) =>
            GetHeader(entry.ResponseHeaders, HeaderNames.ETag) != null ||
            GetHeader(entry.ResponseHeaders, HeaderNames.LastModified) != null;

        /// <summary>
        /// Determines whether a request is already a conditional one.
        /// </summary>
        public static Boolean IsConditional(Request request) =>
            GetHeader(request.Headers, HeaderNames.IfNoneMatch) != null ||
            GetHeader(request.Headers, HeaderNames.IfModifiedSince) != null ||
            GetHeader(request.Headers, HeaderNames.IfMatch) != null ||
            GetHeader(request.Headers, HeaderNames.IfUnmodifiedSince) != null ||
            GetHeader(request.Headers, "If-Range") != null;

        /// <summary>
        /// Determines whether a stored response may be used without further revalidation.
        /// </summary>
        public static Boolean IsFreshEnough(HttpCacheEntry entry, CacheControl requestControl, DateTimeOffset now, Boolean heuristic)
        {
            var responseControl = CacheControl.Parse(entry.ResponseHeaders);

            // A response marked no-cache is always revalidated, whatever the request asks for.
            if (responseControl.NoCache)
            {
                return false;
            }

            var freshness = GetFreshnessLifetime(entry, responseControl, heuristic);
            var age = GetCurrentAge(entry, now);

            // For example, with request max-age=60 and a 90-second-old entry, the entry is not
            // fresh enough even if its own lifetime is longer.
            if (requestControl.MaxAge != null && age > requestControl.MaxAge.Value)
            {
                return false;
            }

            if (requestControl.MinFresh != null)
            {
                // When min-fresh is given, it alone decides the result, and max-stale is not
                // consulted. For example, a lifetime of 600s, an age of 500s and min-fresh=120
                // leave 100s, which is below 120, so the result is false.
                return freshness - age >= requestControl.MinFresh.Value;
            }

            if (freshness > age)
            {
                return true;
            }

            // Once the entry is past its lifetime, must-revalidate rules out any stale use.
            if (responseControl.MustRevalidate)
            {
                return false;
            }

            if (requestControl.MaxStaleAny)
            {
                return true;
            }

            // For example, a lifetime of 60s, an age of 100s and max-stale=50 give 40s of
            // staleness, which is allowed.
            return requestControl.MaxStale != null && age - freshness <= requestControl.MaxStale.Value;
        }

        /// <summary>
        /// Determines whether a stale response may be served when revalidation fails.
        /// </summary>
        public static Boolean MayServeStale(HttpCacheEntry entry)
        {
            var control = CacheControl.Parse(entry.ResponseHeaders);
            // This check does not look at the age at all. It only looks at whether the response
            // forbids stale use.
            return !control.MustRevalidate && !control.NoCache;
        }

        public static TimeSpan GetFreshnessLifetime(HttpCacheEntry entry, CacheControl control, Boolean heuristic)
        {
            // max-age takes precedence over Expires. s-maxage is not consulted here.
            if (control.MaxAge != null)
            {
                return control.MaxAge.Value;
            }

            var date = GetDate(entry);
            var expires = GetHeader(entry.ResponseHeaders, HeaderNames.Expires);

            if (expires != null)
            {
                // An Expires value that does not parse, or that is not later than Date, gives
                // zero, so the entry is immediately stale.
                return TryParseDate(expires, out var expiration) && expiration > date
                    ? expiration - date
                    : TimeSpan.Zero;
            }

            var lastModified = GetHeader(entry.ResponseHeaders, HeaderNames.LastModified);

            if (heuristic && lastModified != null && TryParseDate(lastModified, out var modified) && modified < date &&
                (HeuristicallyCacheable.Contains((Int32)entry.StatusCode) || control.Public))
            {
                // The heuristic lifetime is a tenth of the gap between Date and Last-Modified. A
                // gap of 10 days gives 1 day, while a gap of 100 days gives 10 days, which is cut
                // to 7.
                var lifetime = TimeSpan.FromTicks((date - modified).Ticks / 10);
                return lifetime > MaxHeuristicLifetime ? MaxHeuristicLifetime : lifetime;
            }

            // Without max-age, Expires or a usable heuristic, the lifetime is zero.
            return TimeSpan.Zero;
        }

        public static TimeSpan GetCurrentAge(HttpCacheEntry entry, DateTimeOffset now)
        {
            var date = GetDate(entry);
            var initialAge = TimeSpan.Zero;

            // A missing or malformed Age header counts as zero.
            if (Int64.TryParse(GetHeader(entry.ResponseHeaders, HeaderNames.Age), NumberStyles.None, CultureInfo.InvariantCulture, out var declared))
            {
                initialAge = TimeSpan.FromSeconds(Math.Min(declared, Int32.MaxValue));
            }

            // For example, with Date equal to ResponseTime, Age: 30, a 2s round trip and 60s of
            // storage, the apparent age is 0, the corrected age is 32, and the result is 92s.
            var apparentAge = Max(TimeSpan.Zero, entry.ResponseTime - date);
            var networkDelay = entry.ResponseTime - entry.RequestTime;
            var correctedInitialAge = initialAge + networkDelay;
            var correctedAge = Max(apparentAge, correctedInitialAge);
            var residentDuration = now - entry.ResponseTime;
            return correctedAge + residentDuration;
        }

        public static IEnumerable<String> GetVary(IDictionary<String, String> responseHeaders)
        {
            var value = GetHeader(responseHeaders, HeaderNames.Vary);

            // Names are trimmed but keep their casing, and empty names from ",," are dropped.
            return String.IsNullOrEmpty(value)
                ? Enumerable.Empty<String>()
                : value.Split(',').Select(name => name.Trim()).Where(name => name.Length > 0);
        }

        /// <summary>
        /// Determines whether a stored variant applies to the current request.
        /// </summary>
        public static Boolean MatchesVary(HttpCacheEntry entry, Request request)
        {
            // An entry without Vary matches any request.
            foreach (var header in GetVary(entry.ResponseHeaders))
            {
                if (header == "*")
                {
                    return false;
                }

                // Runs of spaces and tabs are collapsed before an ordinal, case-sensitive
                // comparison. A header missing from both the stored request and the current
                // request counts as equal.
                var before = Normalize(GetHeader(entry.RequestHeaders, header));
                var now = Normalize(GetHeader(request.Headers, header));

                if (!String.Equals(before, now, StringComparison.Ordinal))
                {
                    return false;
                }
            }

            return true;
        }

        public static HttpCacheEntry CreateEntry(Request request, IResponse response, Byte[] body, DateTimeOffset requestTime, DateTimeOffset responseTime)
        {
            var entry = new HttpCacheEntry
            {
                Address = response.Address?.Href ?? request.Address.Href,
                StatusCode = response.StatusCode,
                RequestTime = requestTime,
                ResponseTime = responseTime,
                Body = body,
            };

            foreach (var header in response.Headers)
            {
                if (!UnstoredHeaders.Contains(header.Key, StringComparer.OrdinalIgnoreCase))
                {
                    entry.ResponseHeaders[header.Key] = header.Value;
                }
            }

            // Only request headers named in Vary are kept. A missing header is not recorded, so
            // MatchesVary later compares null with the new request's value.
            foreach (var name in GetVary(entry.ResponseHeaders))
            {
                var value = GetHeader(request.Headers, name);

                if (value != null)
                {
                    entry.RequestHeaders[name] = value;
                }
            }

            return entry;
        }

        /// <summary>
        /// Merges a 304-response into a stored one, keeping the cached body.
        /// </summary>
        public static HttpCacheEntry Update(HttpCacheEntry stored, IDictionary<String, String> notModifiedHeaders, DateTimeOffset requestTime, DateTimeOffset responseTime)
        {
            // The new request and response times restart the age calculation, while the status and
            // body come from the stored entry.
            var entry = new HttpCacheEntry
            {
                Address = stored.Address,
                StatusCode = stored.StatusCode,
                RequestTime = requestTime,
                ResponseTime = responseTime,
                Body = stored.Body,
            };

            foreach (var header in stored.RequestHeaders)
            {
                entry.RequestHeaders[header.Key] = header.Value;
            }

            foreach (var header in stored.ResponseHeaders)
            {
                entry.ResponseHeaders[header.Key] = header.Value;
            }

            foreach (var header in notModifiedHeaders)
            {
                // Headers from the 304 overwrite stored values of the same name, except the listed
                // ones.
                if (!UnmergedHeaders.Contains(header.Key, StringComparer.OrdinalIgnoreCase))
                {
                    entry.ResponseHeaders[header.Key] = header.Value;
                }
            }

            return entry;
        }

        private static DateTimeOffset GetDate(HttpCacheEntry entry)
        {
            var value = GetHeader(entry.ResponseHeaders, HeaderNames.Date);
            // When Date is missing or unparsable, ResponseTime is used instead, which makes the
            // apparent age zero.
            return value != null && TryParseDate(value, out var result) ? result : entry.ResponseTime;
        }

        private static String Normalize(String value) =>
            value == null ? null : String.Join(" ", value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// Returns a when a &gt; b, and b otherwise.
        /// </summary>
        private static TimeSpan Max(TimeSpan a, TimeSpan b) => a > b ? a : b;
    }
}
