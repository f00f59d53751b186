/*
 * Matches an element against parts written together, such as div.a, and requires every part to
 * match. The match order is built on first use and cached. Parts containing :has are placed after
 * all others, so they run only once the rest have matched. Invalidate drops the cached order
 * whenever the selector list changes.
 */
using AngleSharp.Dom;
using System;

namespace AngleSharp.Css.Dom
{
    sealed class CompoundSelector : Selectors, ISelector
    {
        ISelector[] _matchOrder;

        public Boolean Match(IElement element, IElement scope)
        {
            // Built lazily; a null here after Invalidate forces a rebuild from the current list.
            var order = _matchOrder ?? (_matchOrder = CreateMatchOrder());

            foreach (var selector in order)
            {
                // Stops at the first failing part, so a trailing :has part is skipped whenever an
                // earlier part fails.
                if (!selector.Match(element, scope))
                    return false;
            }

            return true;
        }

        public void Accept(ISelectorVisitor visitor)
        {
            visitor.Many(_selectors);
        }

        protected override void Invalidate()
        {
            base.Invalidate();
            _matchOrder = null;
        }

        private ISelector[] CreateMatchOrder()
        {
            var count = _selectors.Count;
            var order = new ISelector[count];
            var containsHas = new Boolean[count];
            var j = 0;

            // First pass: copy not-:has selectors in declaration order
            for (var i = 0; i < count; i++)
            {
                // Computed once per part and reused by the second pass instead of checking again.
                containsHas[i] = HasSelector.IsContainedIn(_selectors[i]);
                if (!containsHas[i])
                    order[j++] = _selectors[i];
            }

            // Second pass: append :has selectors at the end (already in declaration order)
            for (var i = 0; i < count; i++)
            {
                if (containsHas[i])
                    order[j++] = _selectors[i];
            }

            // For example, parts [:has(p), .a, div] come out as [.a, div, :has(p)].
            return order;
        }

        protected override String Stringify()
        {
            var strings = new String[_selectors.Count];

            for (var i = 0; i < _selectors.Count; i++)
                strings[i] = _selectors[i].Text;

            // Parts are joined with no separator, so div and .a give div.a.
            return String.Concat(strings);
        }

        protected override Priority ComputeSpecificity()
        {
            var counts = new Priority();

            for (var i = 0; i < _selectors.Count; i++)
                counts += _selectors[i].Specificity;

            return counts;
        }
    }
}
