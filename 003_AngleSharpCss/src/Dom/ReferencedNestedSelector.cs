namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;

    /// <summary>
    /// The selector of a nested ruleset referenced by "&amp;". It matches an
    /// element just as the referenced selector does. See
    /// https://drafts.csswg.org/css-nesting/
    /// </summary>
    internal class ReferencedNestedSelector : ISelector
    {
        private readonly ISelector _referenced;

        public ReferencedNestedSelector(ISelector referenced)
        {
            _referenced = referenced;
        }

        public String Text => "&";

        /// <summary>
        /// Specificity and matching are taken from the referenced selector, while the text is
        /// always "&amp;".
        /// </summary>
        public Priority Specificity => _referenced.Specificity;

        public void Accept(ISelectorVisitor visitor)
        {
        }

        public Boolean Match(IElement element, IElement scope) => _referenced.Match(element, scope);
    }
}
