/*
 * Implements the :popover-open pseudo-class with the specificity of one class. It reports itself
 * to visitors under the same name that its Text carries.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using AngleSharp.Html.Dom;
    using System;

    /// <summary>
    /// The :popover-open pseudo-class selector.
    /// </summary>
    sealed class PopoverOpenPseudoClassSelector : ISelector
    {
        public Priority Specificity => Priority.OneClass;

        public String Text => PseudoClassNames.Separator + CssPseudoClassSelectorFactory.PopoverOpen;

        public void Accept(ISelectorVisitor visitor) => visitor.PseudoClass(CssPseudoClassSelectorFactory.PopoverOpen);

        /// <summary>
        /// Only HTML elements can match. Any other element is rejected before IsPopoverOpen is
        /// asked.
        /// </summary>
        public Boolean Match(IElement element, IElement scope) =>
            element is IHtmlElement html && HtmlPopoverMemberExtensions.IsPopoverOpen(html);
    }
}
