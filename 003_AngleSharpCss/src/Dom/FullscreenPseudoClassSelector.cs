/*
 * Implements the :fullscreen pseudo-class with the specificity of one class. It reports itself to
 * visitors by name but never matches any element.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;

    /// <summary>
    /// The :fullscreen pseudo-class selector.
    /// </summary>
    sealed class FullscreenPseudoClassSelector : ISelector
    {
        public Priority Specificity => Priority.OneClass;

        public String Text => PseudoClassNames.Separator + CssPseudoClassSelectorFactory.Fullscreen;

        public void Accept(ISelectorVisitor visitor) => visitor.PseudoClass(CssPseudoClassSelectorFactory.Fullscreen);

        /// <summary>
        /// No element is treated as fullscreen, so this returns false for every element and scope.
        /// </summary>
        public Boolean Match(IElement element, IElement scope) => false;
    }
}
