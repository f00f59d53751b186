/*
 * Holds a style value whose text form is exactly the string it was created with, returned
 * unchanged by ToString.
 */
namespace AngleSharp.Css.TypedOm
{
    using AngleSharp.Attributes;
    using System;

    [DomName("CSSImageValue")]
    public sealed class CssImageValue : CssStyleValue
    {
        private readonly String _text;

        internal CssImageValue(String text)
        {
            _text = text;
        }

        public override String ToString()
        {
            return _text;
        }
    }
}
