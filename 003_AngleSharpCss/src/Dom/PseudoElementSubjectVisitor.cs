namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Determines whether a selector targets a pseudo-element, i.e. whether the
    /// rules of its ruleset apply to pseudo-elements. See
    /// https://drafts.csswg.org/selectors/#pseudo-elements
    /// </summary>
    internal sealed class PseudoElementSubjectVisitor : ISelectorVisitor
    {
        private static readonly HashSet<String> LegacyPseudoElements = new(StringComparer.OrdinalIgnoreCase)
        {
            PseudoElementNames.Before,
            PseudoElementNames.After,
            PseudoElementNames.FirstLine,
            PseudoElementNames.FirstLetter,
        };

        private Boolean _result;

        private PseudoElementSubjectVisitor()
        {
        }

        /// <summary>
        /// Determines whether the name is a legacy pseudo-element, i.e. one of
        /// ::before, ::after, ::first-line and ::first-letter.
        /// </summary>
        public static Boolean IsLegacyPseudoElement(String name) => LegacyPseudoElements.Contains(name);

        /// <summary>
        /// Determines whether the selector ends with a pseudo-element.
        /// </summary>
        public static Boolean TargetsPseudoElement(ISelector? selector)
        {
            // A new visitor is used for each call because the result is kept as instance state. A
            // null selector yields false.
            var visitor = new PseudoElementSubjectVisitor();
            selector?.Accept(visitor);
            return visitor._result;
        }

        void ISelectorVisitor.Attribute(String name, String op, String value)
        {
        }

        void ISelectorVisitor.Type(String name)
        {
        }

        void ISelectorVisitor.Id(String value)
        {
        }

        void ISelectorVisitor.Child(String name, Int32 step, Int32 offset, ISelector? selector)
        {
        }

        void ISelectorVisitor.Class(String name)
        {
        }

        /// <summary>
        /// The legacy pseudo-elements can be written with a single colon, so they may reach the
        /// visitor as pseudo-classes and still count.
        /// </summary>
        void ISelectorVisitor.PseudoClass(String name) => _result = _result || IsLegacyPseudoElement(name);

        void ISelectorVisitor.PseudoElement(String name) => _result = true;

        /// <summary>
        /// A list targets a pseudo-element when any one of its selectors does.
        /// </summary>
        void ISelectorVisitor.List(IEnumerable<ISelector> selectors) => _result = selectors.Any(TargetsPseudoElement);

        /// <summary>
        /// Only the last compound of a combinator chain is the subject, so only it decides the
        /// result.
        /// </summary>
        void ISelectorVisitor.Combinator(IEnumerable<ISelector> selectors, IEnumerable<String> symbols) => _result = TargetsPseudoElement(selectors.LastOrDefault());

        void ISelectorVisitor.Many(IEnumerable<ISelector> selectors) => _result = selectors.Any(TargetsPseudoElement);
    }
}
