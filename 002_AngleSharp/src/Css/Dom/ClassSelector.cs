/*
 * Matches elements whose class list contains one fixed class name, and counts as one class toward
 * specificity.
 */
using AngleSharp.Dom;
using System;

namespace AngleSharp.Css.Dom
{
    sealed class ClassSelector : ISelector
    {
        readonly String _cls;

        public ClassSelector(String cls)
        {
            _cls = cls;
        }

        public Priority Specificity
        {
            get { return Priority.OneClass; }
        }

        public String Text
        {
            // Serializes as a dot plus the name, passed through CssUtilities.Escape.
            get { return "." + CssUtilities.Escape(_cls); }
        }

        public void Accept(ISelectorVisitor visitor)
        {
            visitor.Class(_cls);
        }

        public Boolean Match(IElement element, IElement scope)
        {
            var tokens = element.ClassList;
            // A concrete TokenList has its own Contains called directly; any other list goes
            // through the interface call.
            if (tokens is TokenList t) return t.Contains(_cls);

            return tokens.Contains(_cls);
        }
    }
}
