using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a collection of HTTP headers.
    /// </summary>
    [DomName("Headers")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class Headers
    {
        /// <summary>
        /// Set and Append keep one entry per name, ignoring case. The constructors copy entries as
        /// given.
        /// </summary>
        private readonly List<KeyValuePair<String, String>> _headers = new List<KeyValuePair<String, String>>();

        /// <summary>
        /// Creates a copy of the headers, or empty headers when no initializer is supplied.
        /// </summary>
        /// <param name="init">An optional header collection to copy.</param>
        [DomConstructor]
        public Headers(Headers? init = null)
        {
            if (init is not null)
            {
                // Copies the pairs, so later changes to either collection do not affect the other.
                _headers.AddRange(init._headers);
            }
        }

        /// <summary>
        /// Creates headers from a dictionary.
        /// </summary>
        /// <param name="headers">The header entries.</param>
        public Headers(IDictionary<String, String> headers)
        {
            if (headers is not null)
            {
                _headers.AddRange(headers);
            }
        }

        /// <summary>
        /// Creates headers from a dictionary.
        /// </summary>
        /// <param name="headers">The header entries.</param>
        public static implicit operator Headers?(Dictionary<String, String> headers)
        {
            return headers is null ? null : new Headers((IDictionary<String, String>)headers);
        }

        /// <summary>
        /// Creates headers from paired array entries.
        /// </summary>
        /// <param name="pairs">The header pairs.</param>
        public static implicit operator Headers?(String[][]? pairs)
        {
            if (pairs is null)
            {
                return null;
            }

            var headers = new Headers();

            foreach (var pair in pairs)
            {
                // Each pair must be exactly a name and a value, so ["a"] or ["a","b","c"] throws.
                if (pair is null || pair.Length != 2)
                {
                    throw new InvalidOperationException("A header has to be a pair of a name and a value.");
                }

                // Append, not Set, so repeated names combine. For example, [["a","1"],["A","2"]]
                // gives one header "a" with "1, 2".
                headers.Append(pair[0], pair[1]);
            }

            return headers;
        }

        internal IEnumerable<KeyValuePair<String, String>> Pairs => _headers;

        /// <summary>
        /// Gets a combined header value.
        /// </summary>
        [DomName("get")]
        public String? Get(String name)
        {
            var index = IndexOf(name);
            return index == -1 ? null : _headers[index].Value;
        }

        /// <summary>
        /// Determines whether a header is present.
        /// </summary>
        [DomName("has")]
        public Boolean Has(String name)
        {
            return IndexOf(name) != -1;
        }

        /// <summary>
        /// Sets a header value, replacing an existing value.
        /// </summary>
        [DomName("set")]
        public void Set(String name, String value)
        {
            var index = IndexOf(name);

            if (index != -1)
            {
                // Keeps the originally stored name casing and position.
                _headers[index] = new KeyValuePair<String, String>(_headers[index].Key, value);
            }
            else
            {
                _headers.Add(new KeyValuePair<String, String>(name, value));
            }
        }

        /// <summary>
        /// Appends a header value, separating multiple values with a comma and space.
        /// </summary>
        [DomName("append")]
        public void Append(String name, String value)
        {
            var index = IndexOf(name);
            // Values are joined with a comma and space, so "1" then "2" gives "1, 2".
            Set(name, index != -1 ? _headers[index].Value + ", " + value : value);
        }

        /// <summary>
        /// Removes a header.
        /// </summary>
        [DomName("delete")]
        public void Delete(String name)
        {
            var index = IndexOf(name);

            if (index != -1)
            {
                // Only the first case-insensitive match is removed.
                _headers.RemoveAt(index);
            }
        }

        /// <summary>
        /// Returns all headers as name-value pairs, sorted by lowercase name.
        /// </summary>
        [DomName("entries")]
        public String[][] Entries()
        {
            return Sorted().Select(m => new[] { m.Key, m.Value }).ToArray();
        }

        /// <summary>
        /// Returns all lowercase names, sorted.
        /// </summary>
        [DomName("keys")]
        public String[] Keys()
        {
            return Sorted().Select(m => m.Key).ToArray();
        }

        /// <summary>
        /// Returns all values, sorted by lowercase name.
        /// </summary>
        [DomName("values")]
        public String[] Values()
        {
            return Sorted().Select(m => m.Value).ToArray();
        }

        /// <summary>
        /// Calls the callback for each header in sorted order.
        /// </summary>
        /// <param name="callback">The value, name, and header collection callback.</param>
        [DomName("forEach")]
        public void ForEach(Action<String, String, Headers> callback)
        {
            // Iterates a snapshot so the callback may modify the headers.
            foreach (var entry in Sorted().ToArray())
            {
                callback(entry.Value, entry.Key, this);
            }
        }

        private IEnumerable<KeyValuePair<String, String>> Sorted()
        {
            // Names are lowercased only for output, and stored casing is unchanged. Ordinal order
            // sorts by code unit, so "content-type" comes before "x-id".
            return _headers.Select(m => new KeyValuePair<String, String>(m.Key.ToLowerInvariant(), m.Value))
                .OrderBy(m => m.Key, StringComparer.Ordinal);
        }

        private Int32 IndexOf(String name)
        {
            return _headers.FindIndex(m => String.Equals(m.Key, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
