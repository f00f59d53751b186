/*
 * Matches elements that have a given attribute, whatever its value, as in [name]. The visitor
 * receives the attribute with an empty value string.
 */
using AngleSharp.Dom;
using System;

namespace AngleSharp.Css.Dom
{
    sealed class AttrAvailableSelector : BaseAttrSelector, ISelector
    {
        public AttrAvailableSelector(String name, String prefix)
            : base(name, prefix, false)
        {
        }

        public String Text
        {
            get { return "[" + Attribute + "]"; }
        }

        public void Accept(ISelectorVisitor visitor)
        {
            visitor.Attribute(Attribute, String.Empty, null);
        }

        public Boolean Match(IElement element, IElement scope)
        {
            // Only presence is tested, so an attribute with an empty value still matches.
            return element.HasAttribute(Name);
        }
    }
}
