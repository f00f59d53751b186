namespace AngleSharp.Css.Parser
{
    using AngleSharp.Css.Dom.Events;
    using AngleSharp.Css.Parser.Tokens;
    using AngleSharp.Text;
    using System;

    /// <summary>
    /// Tokenizes the source code based on the CSS specification. The
    /// implementation is based on the w3c CSS tokenizer and adjusted for
    /// further use in combination with AngleSharp and reducing allocations.
    /// </summary>
    sealed class CssTokenizer : BaseTokenizer
    {
        #region events

        /// <summary>
        /// Will be raised if some parsing error occurred.
        /// </summary>
        public event EventHandler<CssErrorEvent> Error;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a tokenizer over the source.
        /// </summary>
        public CssTokenizer(TextSource source)
            : base(source)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the next token. Not written yet: the tokenizer states come with the value
        /// parsers, which have not been brought into the build.
        /// </summary>
        public CssToken Get() => throw new NotSupportedException("The CSS tokenizer states are not written yet.");

        #endregion

        #region Internal Methods

        /// <summary>
        /// Raises the error occurred event with the given CSS parse error
        /// at the given text position.
        /// </summary>
        /// <param name="error">The error that should be raised.</param>
        /// <param name="position">The position of the error.</param>
        internal void RaiseErrorOccurred(CssParseError error, TextPosition position)
        {
            // Only an event with at least one subscriber is raised. With no listener attached the
            // error is dropped and no event object is allocated. The field is read twice, so a
            // listener removed between check and call is a race this code does not guard.
            if (Error != null)
                Error(this, new CssErrorEvent(error, position));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Errors are stamped with the tokenizer's current position.
        /// </summary>
        void RaiseErrorOccurred(CssParseError code) => RaiseErrorOccurred(code, GetCurrentPosition());

        #endregion
    }
}
