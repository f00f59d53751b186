namespace AngleSharp.Html
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// The entries of a form, written as a multipart/form-data body.
    /// </summary>
    public sealed class FormDataSet
    {
        private readonly List<(String Name, String Value, String Type)> _entries = new();

        /// <summary>
        /// Gets the boundary between the parts of the last multipart body.
        /// </summary>
        public String Boundary { get; private set; } = NewBoundary();

        /// <summary>
        /// Appends an entry.
        /// </summary>
        /// <param name="name">The name of the entry.</param>
        /// <param name="value">The value of the entry.</param>
        /// <param name="type">The type of the control, e.g. "text".</param>
        public void Append(String name, String value, String type) => _entries.Add((name, value, type));

        /// <summary>
        /// Writes the entries as a multipart/form-data body with the boundary of Boundary.
        /// </summary>
        /// <param name="encoding">The encoding of the body, UTF-8 by default.</param>
        /// <returns>The body, read from its start.</returns>
        public Stream AsMultipart(Encoding? encoding = null)
        {
            // The boundary may not occur in any name or value.
            while (_entries.Any(entry => entry.Name.Contains(Boundary) || entry.Value.Contains(Boundary)))
            {
                Boundary = NewBoundary();
            }

            var body = new StringBuilder();

            foreach (var (name, value, _) in _entries)
            {
                body.Append("--").Append(Boundary).Append("\r\n")
                    .Append("Content-Disposition: form-data; name=\"").Append(EscapeName(name)).Append("\"\r\n\r\n")
                    .Append(NormalizeLineBreaks(value)).Append("\r\n");
            }

            body.Append("--").Append(Boundary).Append("--\r\n");
            return new MemoryStream((encoding ?? Encoding.UTF8).GetBytes(body.ToString()), false);
        }

        private static String NewBoundary() => "----AngleSharpFormBoundary" + Guid.NewGuid().ToString("N");

        private static String EscapeName(String name) =>
            NormalizeLineBreaks(name).Replace("\r", "%0D").Replace("\n", "%0A").Replace("\"", "%22");

        private static String NormalizeLineBreaks(String value) =>
            value.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
    }
}
