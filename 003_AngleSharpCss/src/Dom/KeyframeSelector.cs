/*
 * Holds the stops of a keyframe rule as fractions and writes them as a comma-separated list of
 * percentages. The same output serves as its Text.
 */
namespace AngleSharp.Css.Dom
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    sealed class KeyframeSelector : IKeyframeSelector
    {
        private readonly List<Double> _stops;

        public KeyframeSelector(List<Double> stops)
        {
            _stops = stops;
        }

        public IEnumerable<Double> Stops => _stops;

        public String Text => this.ToCss();

        public void ToCss(TextWriter writer, IStyleFormatter formatter)
        {
            // An empty stop list writes nothing. Stops 0 and 0.25 write as 0%, 25%.
            if (_stops.Count > 0)
            {
                Write(writer, _stops[0]);

                for (var i = 1; i < _stops.Count; i++)
                {
                    writer.Write(", ");
                    Write(writer, _stops[i]);
                }
            }
        }

        private static void Write(TextWriter writer, Double value)
        {
            // Stops are stored as fractions: 0.5 writes as 50% and 1 as 100%, written as a CSS
            // number, e.g. 12.5%.
            writer.Write(FormatValue.CssStringify(100.0 * value));
            writer.Write('%');
        }
    }
}
