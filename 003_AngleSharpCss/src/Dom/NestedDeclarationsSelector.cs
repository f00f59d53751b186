namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;

    /// <summary>
    /// Represents the selector of a nested style rule, i.e. &amp; { /* declarations */ }.
    /// </summary>
    sealed class NestedDeclarationsSelector : ISelector
    {
        /// <summary>
        /// Specificity and matching are read from this parent rule on every call, so later changes
        /// to its selector show up here. Without a parent selector, specificity is zero. Accept
        /// visits nothing.
        /// </summary>
        private readonly CssStyleRule _parent;

        /// <summary>
        /// Creates a new selector for the nested declarations.
        /// </summary>
        /// <param name="parent">The parent to refer to.</param>
        public NestedDeclarationsSelector(CssStyleRule parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Gets the text representation of the selector.
        /// </summary>
        public String Text => "&";

        /// <summary>
        /// Represents the specificity of the selector.
        /// </summary>
        public Priority Specificity => _parent.Selector?.Specificity ?? Priority.Zero;

        /// <summary>
        /// Visits the selector.
        /// </summary>
        public void Accept(ISelectorVisitor visitor)
        {
        }

        /// <summary>
        /// Simply matches the parent rule.
        /// </summary>
        /// <param name="element">The element to check.</param>
        /// <param name="scope">The scoping element to use.</param>
        /// <returns>true if the selector has been matched, otherwise false.</returns>
        public Boolean Match(IElement element, IElement scope) => _parent.TryMatch(element, scope, out _);
    }
}
