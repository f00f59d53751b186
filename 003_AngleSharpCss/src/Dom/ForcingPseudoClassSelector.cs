namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;

    /// <summary>
    /// A pseudo-class selector with a forced per-element match state, falling
    /// back to the inner selector where no state has been forced.
    /// </summary>
    sealed class ForcingPseudoClassSelector : ISelector
    {
        private readonly String _name;
        private readonly ISelector _inner;

        public ForcingPseudoClassSelector(String name, ISelector inner)
        {
            _name = name;
            _inner = inner;
        }

        /// <summary>
        /// The CSS name of the forced pseudo-class.
        /// </summary>
        public String Name => _name;

        /// <summary>
        /// Specificity, text and visiting all come from the inner selector, so forcing never
        /// changes how the selector ranks or serializes.
        /// </summary>
        public Priority Specificity => _inner.Specificity;

        public String Text => _inner.Text;

        public void Accept(ISelectorVisitor visitor) => _inner.Accept(visitor);

        public Boolean Match(IElement element, IElement scope)
        {
            // A pseudo-element is matched via its host unless the name
            // refers to a legacy pseudo-element.
            if (element is PseudoElement pe &&
                !PseudoElementSubjectVisitor.IsLegacyPseudoElement(_name))
            {
                element = pe.Host;
            }

            // A forced state wins in both directions: a stored false hides a match the inner
            // selector would report.
            if (PseudoClassStateStore.TryGet(element, _name, out var state))
            {
                return state;
            }

            return _inner.Match(element, scope);
        }
    }
}
