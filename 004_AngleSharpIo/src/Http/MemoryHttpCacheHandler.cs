using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AngleSharp.Io.Http
{
    /// <summary>
    /// An in-memory implementation of the <see cref="IHttpCacheHandler"/>
    /// interface that keeps the entries for all origins in a dictionary.
    /// </summary>
    public class MemoryHttpCacheHandler : IHttpCacheHandler
    {
        /// <summary>
        /// Maps origin to cache key to the stored variants; every access goes through a lock on
        /// this dictionary.
        /// </summary>
        private readonly Dictionary<String, Dictionary<String, HttpCacheEntry[]>> _byOrigin;

        /// <summary>
        /// Creates a new instance of the <see cref="MemoryHttpCacheHandler"/> class.
        /// </summary>
        public MemoryHttpCacheHandler()
        {
            _byOrigin = new Dictionary<String, Dictionary<String, HttpCacheEntry[]>>(StringComparer.Ordinal);
        }

        /// <inheritdoc />
        public Task<IReadOnlyList<HttpCacheEntry>> ReadAsync(String origin, String key, CancellationToken cancel)
        {
            lock (_byOrigin)
            {
                // A null origin is stored and looked up as the empty string, so both name the same
                // bucket.
                if (_byOrigin.TryGetValue(origin ?? String.Empty, out var entries) &&
                    entries.TryGetValue(key, out var variants))
                {
                    // Hands out the stored array itself, so callers must not modify it.
                    return Task.FromResult<IReadOnlyList<HttpCacheEntry>>(variants);
                }
            }

            return Task.FromResult<IReadOnlyList<HttpCacheEntry>>(Array.Empty<HttpCacheEntry>());
        }

        /// <inheritdoc />
        public Task WriteAsync(String origin, String key, IEnumerable<HttpCacheEntry> entries, CancellationToken cancel)
        {
            // Copying the entries into an array before taking the lock keeps enumeration of the
            // caller's sequence outside the lock.
            origin ??= String.Empty;
            var values = entries?.ToArray() ?? Array.Empty<HttpCacheEntry>();

            lock (_byOrigin)
            {
                if (!_byOrigin.TryGetValue(origin, out var byKey))
                {
                    // Writing nothing for an unknown origin must not create an empty bucket.
                    if (values.Length == 0)
                    {
                        return Task.CompletedTask;
                    }

                    byKey = new Dictionary<String, HttpCacheEntry[]>(StringComparer.Ordinal);
                    _byOrigin[origin] = byKey;
                }

                // An empty or null entry list means "delete the key"; an origin whose last key
                // goes away is removed too, so GetOrigins only lists origins with data.
                if (values.Length > 0)
                {
                    byKey[key] = values;
                }
                else if (byKey.Remove(key) && byKey.Count == 0)
                {
                    _byOrigin.Remove(origin);
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Fetches all origins that are currently held in the cache.
        /// </summary>
        /// <returns>The origins in the cache.</returns>
        public IEnumerable<String> GetOrigins()
        {
            lock (_byOrigin)
            {
                // Returns a snapshot, since the live key collection would be read outside the
                // lock.
                return _byOrigin.Keys.ToArray();
            }
        }

        /// <summary>
        /// Fetches all cache keys that belong to the given origin.
        /// </summary>
        /// <param name="origin">The requested origin.</param>
        /// <returns>The keys for the given origin.</returns>
        public IEnumerable<String> GetKeys(String origin)
        {
            lock (_byOrigin)
            {
                if (_byOrigin.TryGetValue(origin ?? String.Empty, out var byKey))
                {
                    return byKey.Keys.ToArray();
                }
            }

            return Array.Empty<String>();
        }
    }
}
