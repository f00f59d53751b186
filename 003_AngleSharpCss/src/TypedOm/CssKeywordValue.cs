/*
 * Represents a CSS keyword value whose text must be non-empty; the constructor and the value
 * setter both apply the same check, and serialization escapes the stored text.
 */
namespace AngleSharp.Css.TypedOm
{
    using AngleSharp.Attributes;
    using AngleSharp.Css.Dom;
    using System;

    [DomName("CSSKeywordValue")]
    public sealed class CssKeywordValue : CssStyleValue
    {
        #region Fields

        private String _value;

        #endregion

        #region ctor

        [DomConstructor]
        public CssKeywordValue(String value)
        {
            _value = Validate(value);
        }

        #endregion

        #region Properties

        [DomName("value")]
        public String Value
        {
            get => _value;
            set => _value = Validate(value);
        }

        #endregion

        #region Methods

        public override String ToString()
        {
            return CssHelpers.Escape(_value);
        }

        /// <summary>
        /// Rejects null and empty strings with ArgumentException, so no keyword can hold empty text
        /// after construction or assignment; any other text, whitespace included, is stored as
        /// given.
        /// </summary>
        private static String Validate(String value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentException("A keyword must not be empty.", nameof(value));
            }

            return value;
        }

        #endregion
    }
}
