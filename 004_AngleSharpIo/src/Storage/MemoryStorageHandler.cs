/*
 * Keeps each origin's storage entries in memory, in a dictionary keyed by origin with ordinal
 * comparison; a null origin is stored under the empty string. Write replaces an origin's whole
 * list, and Read returns a copy of it.
 */
namespace AngleSharp.Io.Storage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A storage handler that persists the storage areas in memory.
    /// </summary>
    public class MemoryStorageHandler : IStorageHandler
    {
        #region Fields

        private readonly Dictionary<String, List<KeyValuePair<String, String>>> _byOrigin;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new, empty in-memory storage handler.
        /// </summary>
        public MemoryStorageHandler()
        {
            _byOrigin = new Dictionary<String, List<KeyValuePair<String, String>>>(StringComparer.Ordinal);
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        public IEnumerable<KeyValuePair<String, String>> Read(String origin)
        {
            origin = origin ?? String.Empty;

            if (_byOrigin.TryGetValue(origin, out var entries))
            {
                // Returns a new array, so callers cannot change the stored list through the
                // result.
                return entries.ToArray();
            }

            return Array.Empty<KeyValuePair<String, String>>();
        }

        /// <inheritdoc />
        public void Write(String origin, IEnumerable<KeyValuePair<String, String>> entries)
        {
            origin = origin ?? String.Empty;

            if (entries == null)
            {
                _byOrigin.Remove(origin);
                return;
            }

            // Enumerates the caller's sequence once, so later changes to that source do not reach
            // the stored list.
            var list = entries.ToList();

            // An empty write clears the origin just as null does, so no empty lists are kept.
            if (list.Count == 0)
            {
                _byOrigin.Remove(origin);
            }
            else
            {
                _byOrigin[origin] = list;
            }
        }

        #endregion
    }
}
