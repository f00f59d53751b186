/*
 * Turns script values into keys, meaning non-NaN doubles, DateTimes, strings, byte arrays and
 * arrays of keys, and orders them by type rank and then by value. Key paths are validated and
 * normalized by ToKeyPath, and TryEvaluate reads them against dictionary values. Inject writes a
 * generated key into a value at a path. Compare assumes both of its arguments came from TryToKey.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Dom;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Converts values to keys and compares keys.
    /// </summary>
    /// <remarks>
    /// https://w3c.github.io/IndexedDB/#key-construct
    /// https://w3c.github.io/IndexedDB/#compare-two-keys
    /// </remarks>
    internal static class IdbKeys
    {
        internal const String DataError = "DataError";

        /// <summary>
        /// This is the throwing form of TryToKey: any value that cannot be a key raises DataError.
        /// </summary>
        public static Object ToKey(Object? value) =>
            TryToKey(value, out var key) ? key! : throw new DomException(DataError);

        public static Boolean TryToKey(Object? value, out Object? key)
        {
            switch (value)
            {
                // Only NaN is excluded, so infinities are valid numeric keys.
                case Double n when !Double.IsNaN(n):
                    key = n;
                    return true;
                // Int32 is widened to Double, so 5 and 5.0 give equal keys. Other numeric types
                // such as Int64 fall to the default branch and fail.
                case Int32 n:
                    key = (Double)n;
                    return true;
                case String _:
                case DateTime _:
                case Byte[] _:
                    // These values are returned as the same reference, without conversion.
                    key = value;
                    return true;
                // Arrays convert element by element into a new array, recursing for nested arrays.
                // A single invalid element fails the whole array.
                case Object[] array:
                    var converted = new Object[array.Length];
                    for (var i = 0; i < array.Length; i++)
                    {
                        if (!TryToKey(array[i], out converted[i]))
                        {
                            key = default;
                            return false;
                        }
                    }
                    key = converted;
                    return true;
                default:
                    key = default;
                    return false;
            }
        }

        public static Int32 Compare(Object a, Object b)
        {
            // The type rank decides first: number, then date, then string, then binary, then
            // array. For example, 10.0 against "1" compares 1 with 3 and is negative, whatever the
            // values are.
            var order = GetRank(a).CompareTo(GetRank(b));

            if (order != 0)
                return order;

            // Equal ranks mean both keys have the same type, so the casts hold. Dates compare in
            // UTC, and strings compare ordinally by UTF-16 code unit.
            return a switch
            {
                Double n => n.CompareTo((Double)b),
                DateTime d => d.ToUniversalTime().CompareTo(((DateTime)b).ToUniversalTime()),
                String s => String.CompareOrdinal(s, (String)b),
                Byte[] bytes => CompareSequence(bytes, (Byte[])b, (x, y) => x.CompareTo(y)),
                _ => CompareSequence((Object[])a, (Object[])b, Compare),
            };
        }

        public static Boolean TryEvaluate(Object? value, Object keyPath, out Object? result)
        {
            // An array path yields an array of the individual results, and it fails as soon as any
            // member path fails.
            if (keyPath is String[] paths)
            {
                var multiple = new Object?[paths.Length];

                for (var i = 0; i < paths.Length; i++)
                {
                    if (!TryEvaluate(value, paths[i], out multiple[i]))
                    {
                        result = null;
                        return false;
                    }
                }

                result = multiple;
                return true;
            }

            result = value;
            var path = (String)keyPath;

            // The empty path evaluates to the value itself.
            if (path.Length == 0)
                return true;

            // Each segment either looks up a dictionary entry or reads length (and byteLength for
            // bytes). For example, "name.length" on a value whose name is "abc" gives 3.0. Any
            // other case fails.
            foreach (var segment in path.Split('.'))
            {
                switch (result)
                {
                    case IDictionary<String, Object?> map when map.TryGetValue(segment, out var next):
                        result = next;
                        break;
                    case String text when segment == "length":
                        result = (Double)text.Length;
                        break;
                    case Object[] array when segment == "length":
                        result = (Double)array.Length;
                        break;
                    case Byte[] bytes when segment == "length" || segment == "byteLength":
                        result = (Double)bytes.Length;
                        break;
                    default:
                        result = null;
                        return false;
                }
            }

            return true;
        }

        public static void Inject(Object value, String keyPath, Object key)
        {
            var segments = keyPath.Split('.');
            var current = value as IDictionary<String, Object?>;

            // Missing intermediate segments are created as new dictionaries, so "a.b.c" injected
            // into an empty dictionary yields a→b→c=key.
            for (var i = 0; i < segments.Length - 1 && current is not null; i++)
            {
                if (!current.TryGetValue(segments[i], out var next))
                {
                    next = new Dictionary<String, Object?>();
                    current[segments[i]] = next;
                }

                current = next as IDictionary<String, Object?>;
            }

            // This is reached when the value or an existing intermediate entry is not a
            // dictionary.
            if (current is null)
                throw new DomException(DataError);

            current[segments[^1]] = key;
        }

        /// <summary>
        /// Null stays null, and a valid string path is kept as is. A non-empty array whose members
        /// are all valid strings becomes a String[]. Everything else, including an empty array,
        /// throws SyntaxError.
        /// </summary>
        public static Object? ToKeyPath(Object? value) =>
            value switch
            {
                null => null,
                String path when IsValidPath(path) => path,
                String[] paths when paths.Length > 0 && Array.TrueForAll(paths, IsValidPath) => paths,
                Object[] paths when paths.Length > 0 && Array.TrueForAll(paths, m => m is String path && IsValidPath(path)) =>
                    Array.ConvertAll(paths, m => (String)m!),
                _ => throw new DomException(DomError.Syntax),
            };

        private static Boolean IsValidPath(String path)
        {
            if (path.Length == 0)
                return true;

            foreach (var segment in path.Split('.'))
            {
                // Each segment must be non-empty and must not start with a digit, so "a..b" and
                // "1a" fail while "a.$b" passes.
                if (segment.Length == 0 || Char.IsDigit(segment[0]))
                    return false;

                foreach (var c in segment)
                {
                    if (!Char.IsLetterOrDigit(c) && c != '_' && c != '$')
                        return false;
                }
            }

            return true;
        }

        private static Int32 GetRank(Object key) => key switch
        {
            Double => 1,
            DateTime => 2,
            String => 3,
            Byte[] => 4,
            _ => 5,
        };

        private static Int32 CompareSequence<T>(T[] a, T[] b, Func<T, T, Int32> compare)
        {
            // Sequences compare element by element, and length decides only on an equal prefix:
            // [1,3] beats [1,2,9], and [1,2] is below [1,2,0].
            for (var i = 0; i < a.Length && i < b.Length; i++)
            {
                var result = compare(a[i], b[i]);

                if (result != 0)
                    return result;
            }

            return a.Length.CompareTo(b.Length);
        }
    }
}
