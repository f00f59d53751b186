namespace AngleSharp.Io
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Resolves the encoding labels of the Encoding standard to .NET encodings.
    /// </summary>
    public static class EncodingSupport
    {
        private static readonly Dictionary<String, String> Aliases = new(StringComparer.Ordinal)
        {
            // The Encoding standard reads these Latin-1 and ASCII labels as windows-1252.
            ["ascii"] = "windows-1252", ["us-ascii"] = "windows-1252", ["ansi_x3.4-1968"] = "windows-1252",
            ["latin1"] = "windows-1252", ["l1"] = "windows-1252", ["iso-8859-1"] = "windows-1252",
            ["iso8859-1"] = "windows-1252", ["iso88591"] = "windows-1252", ["iso_8859-1"] = "windows-1252",
            ["cp1252"] = "windows-1252", ["x-cp1252"] = "windows-1252", ["cp819"] = "windows-1252", ["ibm819"] = "windows-1252",
            ["unicode-1-1-utf-8"] = "utf-8", ["unicode11utf8"] = "utf-8", ["unicode20utf8"] = "utf-8",
            ["x-unicode20utf8"] = "utf-8", ["utf8"] = "utf-8",
            ["utf-16"] = "utf-16le", ["unicode"] = "utf-16le", ["ucs-2"] = "utf-16le", ["csunicode"] = "utf-16le",
            ["iso-10646-ucs-2"] = "utf-16le", ["unicodefeff"] = "utf-16le", ["unicodefffe"] = "utf-16be",
        };

        static EncodingSupport()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Gets UTF-8 without a byte order mark.
        /// </summary>
        public static Encoding Utf8 { get; } = new UTF8Encoding(false);

        /// <summary>
        /// Checks if the label names an encoding that can be resolved.
        /// </summary>
        /// <param name="label">The label, e.g. "utf-8" or "latin1".</param>
        public static Boolean IsSupported(String label) => Find(label) != null;

        /// <summary>
        /// Gets the encoding of the label.
        /// </summary>
        /// <param name="label">The label, e.g. "utf-8" or "latin1".</param>
        /// <returns>The encoding; UTF-8 for a label that is not supported.</returns>
        public static Encoding Resolve(String label) => Find(label) ?? Utf8;

        private static Encoding? Find(String label)
        {
            var name = label.Trim().ToLowerInvariant();
            name = Aliases.TryGetValue(name, out var alias) ? alias : name;

            if (name == "utf-8")
            {
                return Utf8;
            }

            try
            {
                return name.Length > 0 ? Encoding.GetEncoding(name) : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
