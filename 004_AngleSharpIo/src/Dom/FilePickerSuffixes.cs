namespace AngleSharp.Io.Dom
{
    using System;

    /// <summary>
    /// Wraps a list of file type suffixes.
    /// </summary>
    public sealed class FilePickerSuffixes
    {
        /// <summary>
        /// Creates a new suffix value.
        /// </summary>
        /// <param name="values">The individual suffixes.</param>
        public FilePickerSuffixes(params String[] values)
        {
            // A null array from params, for example when an explicit null array is passed, becomes
            // an empty list, so Values is never null.
            Values = values ?? Array.Empty<String>();
        }

        /// <summary>
        /// Gets the individual file suffixes included.
        /// </summary>
        public String[] Values { get; }

        /// <summary>
        /// Creates a new suffix value from the given suffix.
        /// </summary>
        /// <param name="value">The suffix to be wrapped.</param>
        /// <returns>The created instance.</returns>
        public static implicit operator FilePickerSuffixes(String value) => new(value);

        /// <summary>
        /// Creates a new suffix value from the given list of suffixes.
        /// </summary>
        /// <param name="values">The suffixes to be wrapped.</param>
        /// <returns>The created instance.</returns>
        public static implicit operator FilePickerSuffixes(String[] values) => new(values);
    }
}
