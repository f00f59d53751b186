/*
 * Wraps a medium as a parenthesized media condition. It has no name, value or min/max flag, and it
 * writes an opening parenthesis, the medium's own CSS, then a closing parenthesis.
 */
namespace AngleSharp.Css.Dom
{
    using System;
    using System.IO;

    sealed class MediaCondition : IMediaFeature
    {
        public MediaCondition(CssMedium medium)
        {
            Medium = medium;
        }

        public CssMedium Medium { get; }

        public String Name => String.Empty;

        public Boolean IsMinimum => false;

        public Boolean IsMaximum => false;

        public String Value => String.Empty;

        public Boolean HasValue => false;

        public void ToCss(TextWriter writer, IStyleFormatter formatter)
        {
            writer.Write('(');
            Medium.ToCss(writer, formatter);
            writer.Write(')');
        }
    }
}
