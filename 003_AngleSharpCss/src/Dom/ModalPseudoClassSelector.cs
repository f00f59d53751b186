/*
 * Implements the :modal pseudo-class with the specificity of one class. It matches only dialog
 * elements that are both open and modal.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using AngleSharp.Html.Dom;
    using System;

    /// <summary>
    /// The :modal pseudo-class selector.
    /// </summary>
    sealed class ModalPseudoClassSelector : ISelector
    {
        public Priority Specificity => Priority.OneClass;

        public String Text => PseudoClassNames.Separator + CssPseudoClassSelectorFactory.Modal;

        public void Accept(ISelectorVisitor visitor) => visitor.PseudoClass(CssPseudoClassSelectorFactory.Modal);

        /// <summary>
        /// All three checks must hold. A non-dialog element, a closed dialog or an open dialog that
        /// GetIsModal rejects does not match.
        /// </summary>
        public Boolean Match(IElement element, IElement scope) =>
            element is IHtmlDialogElement dialog && dialog.Open && HtmlDialogMemberExtensions.GetIsModal(dialog);
    }
}
