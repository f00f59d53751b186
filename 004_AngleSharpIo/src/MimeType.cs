namespace AngleSharp.Io
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A MIME type such as "text/html; charset=utf-8", read for its parameters.
    /// </summary>
    public sealed class MimeType
    {
        private readonly Dictionary<String, String> _parameters = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Parses the value of a Content-Type header or a blob type.
        /// </summary>
        /// <param name="value">The MIME type with its parameters.</param>
        public MimeType(String value)
        {
            var parts = value.Split(';');

            for (var i = 1; i < parts.Length; i++)
            {
                var separator = parts[i].IndexOf('=');

                if (separator > 0)
                {
                    var name = parts[i].Substring(0, separator).Trim();
                    var parameter = parts[i].Substring(separator + 1).Trim();

                    // The first parameter of a name wins; a quoted value loses its quotes.
                    if (!_parameters.ContainsKey(name))
                    {
                        _parameters[name] = parameter.Length > 1 && parameter[0] == '"' && parameter[^1] == '"' ? parameter[1..^1] : parameter;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value of the parameter, whose name is compared case-insensitively.
        /// </summary>
        /// <param name="name">The name of the parameter, e.g. "charset".</param>
        /// <returns>The value, or null if the parameter is not given.</returns>
        public String? GetParameter(String name) => _parameters.TryGetValue(name, out var value) ? value : null;
    }
}
