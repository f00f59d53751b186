/*
 * Maps element features (root, id, class, tag name, attribute name) to the positions of style
 * rules whose selectors could match, so matching only has to test a superset of the applicable
 * rules. Construction derives each rule's keys through SelectorInfo and SubjectKeyVisitor, and
 * KeyedRules files the rule's position under them, under parent or ancestor sub-indexes, or in an
 * ungrouped list when no key applies. GetCandidates unions the lists hit by an element, its parent
 * and its ancestors, and Candidates yields them in ascending rule order. Pseudo-element rules also
 * get indexes keyed by their host element.
 */
using AngleSharp;
using AngleSharp.Css;
using AngleSharp.Css.Parser;
using AngleSharp.Dom;
using AngleSharp.Text;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace AngleSharp.Css.Dom
{
    /// <summary>
    /// Stores positions into the rule list it was built from, so that list must keep its order
    /// while the index is in use.
    /// </summary>
    internal sealed class StyleRuleIndex
    {
        /// <summary>
        /// Shared empty result for elements whose ancestry adds no ancestor-keyed rules; it is
        /// handed out by reference and is never written to, because only freshly allocated lists
        /// are sorted or trimmed.
        /// </summary>
        private static readonly List<Int32> NoRules = new List<Int32>();

        /// <summary>
        /// Number of pseudo-element rules that declare content; zero lets MayDeclareContent answer
        /// without any lookup.
        /// </summary>
        private Int32 _contentCount;
        /// <summary>
        /// Index of all keyable rules, pseudo-element rules included, looked up against the element
        /// itself.
        /// </summary>
        private readonly KeyedRules _keys = new KeyedRules();
        /// <summary>
        /// Pseudo-element rules keyed by the features of the host element, since the visitor adds
        /// no key for the pseudo-element part of a selector.
        /// </summary>
        private readonly KeyedRules _pseudoKeys = new KeyedRules();
        /// <summary>
        /// Every pseudo-element rule position in ascending order, returned whole when a pseudo
        /// element has no known host.
        /// </summary>
        private readonly List<Int32> _pseudo = new List<Int32>();
        /// <summary>
        /// Subset of _pseudoKeys limited to rules that declare the content property.
        /// </summary>
        private readonly KeyedRules _contentKeys = new KeyedRules();

        /// <summary>
        /// Rules are added in list order, so every position list built here is ascending without
        /// sorting; the merge in Candidates.Enumerator relies on that.
        /// </summary>
        public StyleRuleIndex(IReadOnlyList<ICssStyleRule> rules)
        {
            for (var i = 0; i < rules.Count; i++)
            {
                Add(rules[i], i);
            }
        }

        /// <summary>
        /// A pseudo element is matched through its host's features against the pseudo-only index;
        /// one without a PseudoElement host gets every pseudo rule as ungrouped candidates.
        /// </summary>
        public Candidates GetCandidates(IElement element)
        {
            if (element is IPseudoElement pseudo)
            {
                return pseudo is PseudoElement { Host: { } host } ? Collect(host, _pseudoKeys) : new Candidates(_pseudo, null);
            }

            return Collect(element, _keys);
        }

        /// <summary>
        /// Turns caching of ancestor results on or off in all three indexes; turning it on again
        /// discards earlier entries, and while it stays on, an element's result reflects its
        /// ancestors as they were when first computed.
        /// </summary>
        public void RememberAncestors(Boolean remember)
        {
            _keys.RememberAncestors(remember);
            _pseudoKeys.RememberAncestors(remember);
            _contentKeys.RememberAncestors(remember);
        }

        /// <summary>
        /// False when no rule declares content, true when there is no host to narrow by, and
        /// otherwise whether the host yields any content-declaring candidate.
        /// </summary>
        public Boolean MayDeclareContent(IElement pseudoElement)
        {
            if (_contentCount == 0)
            {
                return false;
            }

            return pseudoElement is not PseudoElement { Host: { } host } ||
                Collect(host, _contentKeys).Count > 0;
        }

        private void Add(ICssStyleRule rule, Int32 index)
        {
            // Rules with nested rules get no keys and land in the ungrouped lists; their nested
            // rules follow as rules of their own.
            var conditional = rule.Rules.Length > 0;

            // A plain style rule with no selector and no nested rules is left out of every list,
            // so it is never a candidate.
            if (!conditional && rule.Selector is null && rule is CssStyleRule)
            {
                return;
            }

            var selector = SelectorInfo.Get(rule);
            var keys = conditional ? null : selector.Keys;

            // Pseudo-element rules go to the pseudo lists here and still fall through to _keys
            // below.
            if (selector.TargetsPseudo)
            {
                _pseudo.Add(index);
                _pseudoKeys.Add(keys, index);

                if (DeclaresContent(rule.Style))
                {
                    _contentKeys.Add(keys, index);
                    _contentCount++;
                }
            }

            _keys.Add(keys, index);
        }

        /// <summary>
        /// Uses the direct declaration lookup for the library's own declaration type and otherwise
        /// scans the property names case-insensitively.
        /// </summary>
        private static Boolean DeclaresContent(ICssStyleDeclaration style)
        {
            return style is CssStyleDeclaration declaration
                ? declaration.GetDeclaration(PropertyNames.Content) is not null
                : style.Any(m => PropertyNames.Content.Equals(m.Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gathers the groups for the element's own features, for its parent's features against
        /// parent-keyed rules, and for its ancestors' features against ancestor-keyed rules; the
        /// grouped part is sorted and deduplicated only when more than one group was hit.
        /// </summary>
        private static Candidates Collect(IElement element, KeyedRules keyed)
        {
            var first = null as List<Int32>;
            var combined = null as List<Int32>;

            AddGroups(element, keyed, ref first, ref combined);

            if (keyed.ParentRules is { } parents &&
                element.ParentElement is { } parent)
            {
                AddGroups(parent, parents, ref first, ref combined);
            }

            if (keyed.AncestorRules is { } ancestors)
            {
                // With caching on, the whole ancestor union comes from the parent's cached entry
                // instead of a walk up the chain on every call.
                if (keyed.AncestorGroups is { } remembered &&
                    element.ParentElement is { } adjacent)
                {
                    var groups = GetAncestorGroups(adjacent, ancestors, remembered);

                    if (groups.Count > 0)
                    {
                        AddGroup(ref first, ref combined, groups);
                    }
                }
                else
                {
                    // Without a cache, each ancestor up to the top of the tree is looked up in
                    // turn.
                    for (var current = element.ParentElement; current is not null; current = current.ParentElement)
                    {
                        AddGroups(current, ancestors, ref first, ref combined);
                    }
                }
            }

            // Ungrouped rules of this index are always candidates; they never overlap the grouped
            // part, because a rule lands in Ungrouped only when it has no keys.
            return new Candidates(
                keyed.Ungrouped,
                Distinct(first, combined));
        }

        /// <summary>
        /// Returns the sorted union of ancestor-keyed rules matched by the given element or any of
        /// its ancestors and caches every element it computes; Collect passes the subject's parent,
        /// so the subject itself is excluded.
        /// </summary>
        private static List<Int32> GetAncestorGroups(
            IElement element,
            KeyedRules ancestorRules,
            ConcurrentDictionary<IElement, List<Int32>> remembered)
        {
            if (remembered.TryGetValue(element, out var cached))
            {
                return cached;
            }

            var parent = element.ParentElement;
            List<Int32> inherited;

            if (parent is null)
            {
                inherited = NoRules;
            }
            else if (!remembered.TryGetValue(parent, out inherited))
            {
                // Resolve the ancestry chain iteratively so deeply nested markup doesn't overflow the stack.
                var pending = new Stack<IElement>();
                // Uncached ancestors are pushed nearest first, so popping computes the topmost
                // first and each entry finds its parent's result already stored. Example: for p in
                // html>body>div>p with an empty cache, body and html are pushed, html is computed
                // from NoRules, then body, and div itself last below.
                var current = parent;

                while (current is not null && !remembered.ContainsKey(current))
                {
                    pending.Push(current);
                    current = current.ParentElement;
                }

                while (pending.Count > 0)
                {
                    var next = pending.Pop();
                    var grandparent = next.ParentElement;
                    // A missing grandparent marks the top of the tree, which starts from the empty
                    // list.
                    remembered[next] = CombineGroups(
                        grandparent is not null && remembered.TryGetValue(grandparent, out var upper) ? upper : NoRules,
                        next,
                        ancestorRules);
                }

                inherited = remembered[parent];
            }

            // The element's own groups are added to the inherited union and stored for lookups by
            // its descendants.
            var computed = CombineGroups(inherited, element, ancestorRules);
            remembered[element] = computed;
            return computed;
        }

        /// <summary>
        /// If the element adds nothing, the inherited list itself is returned and shared; an empty
        /// inherited list becomes null so that a single own group is taken without copying.
        /// </summary>
        private static List<Int32> CombineGroups(
            List<Int32> inherited,
            IElement element,
            KeyedRules ancestorRules)
        {
            var first = inherited.Count > 0 ? inherited : null;
            var combined = null as List<Int32>;
            AddGroups(element, ancestorRules, ref first, ref combined);

            return Distinct(first, combined) ?? NoRules;
        }

        /// <summary>
        /// Returns first unchanged when only one group was hit; otherwise sorts combined and
        /// removes repeats in place. Example: [5, 2, 5, 3] becomes [2, 3, 5].
        /// </summary>
        private static List<Int32> Distinct(List<Int32> first, List<Int32> combined)
        {
            if (combined is null)
            {
                return first;
            }

            combined.Sort();

            var written = 0;

            for (var i = 0; i < combined.Count; i++)
            {
                // Comparing with the last kept value suffices because, once sorted, equal
                // positions sit next to each other.
                if (written == 0 || combined[written - 1] != combined[i])
                {
                    combined[written++] = combined[i];
                }
            }

            combined.RemoveRange(written, combined.Count - written);
            return combined;
        }

        /// <summary>
        /// Looks up each feature of one element in one index and adds every matching list; a rule
        /// filed under several of the element's features is added more than once and left for
        /// Distinct to merge.
        /// </summary>
        private static void AddGroups(
            IElement element,
            KeyedRules keyed,
            ref List<Int32> first,
            ref List<Int32> combined)
        {
            var id = element.Id;

            // The root group applies to the document element, or to an element for which
            // PseudoClassStateStore holds a root entry; the count check skips both tests when no
            // rule is root-keyed.
            if (keyed.Root.Count > 0 &&
                ((element.ParentElement is null && element.Owner?.DocumentElement == element) ||
                 PseudoClassStateStore.TryGet(element, PseudoClassNames.Root, out _)))
            {
                AddGroup(ref first, ref combined, keyed.Root);
            }

            // All four dictionaries compare with OrdinalIgnoreCase, so a lookup can return rules
            // whose exact id or class casing differs from the element's.
            if (!String.IsNullOrEmpty(id) &&
                keyed.Ids.TryGetValue(id, out var rules))
            {
                AddGroup(ref first, ref combined, rules);
            }

            // Checking the class attribute first avoids reading ClassList for elements that have
            // none.
            if (keyed.Classes.Count > 0 &&
                element.HasAttribute(AttributeNames.Class))
            {
                var classes = element.ClassList;

                for (var i = 0; i < classes.Length; i++)
                {
                    var name = classes[i];

                    if (name is not null &&
                        keyed.Classes.TryGetValue(name, out rules))
                    {
                        AddGroup(ref first, ref combined, rules);
                    }
                }
            }

            if (keyed.Tags.TryGetValue(element.LocalName, out rules))
            {
                AddGroup(ref first, ref combined, rules);
            }

            // Each attribute name present on the element is looked up whatever its value, since
            // attribute keys record only the name.
            if (keyed.Attributes.Count > 0)
            {
                foreach (var attribute in element.Attributes)
                {
                    if (keyed.Attributes.TryGetValue(attribute.Name, out rules))
                    {
                        AddGroup(ref first, ref combined, rules);
                    }
                }
            }
        }

        /// <summary>
        /// The first list is kept by reference, not copied, so index lists must not be changed
        /// through results; a second list starts a new combined list holding both, and later lists
        /// are appended to it.
        /// </summary>
        private static void AddGroup(
            ref List<Int32> first,
            ref List<Int32> combined,
            List<Int32> rules)
        {
            if (first is null)
            {
                first = rules;
                return;
            }

            if (combined is null)
            {
                combined = new List<Int32>(first.Count + rules.Count);
                combined.AddRange(first);
            }

            combined.AddRange(rules);
        }

        /// <summary>
        /// Pairs the ungrouped list with the grouped list; either may be an index's own stored
        /// list, and grouped may be null.
        /// </summary>
        public readonly struct Candidates
        {
            private readonly List<Int32> _ungrouped;
            private readonly List<Int32> _grouped;

            public Candidates(List<Int32> ungrouped, List<Int32> grouped)
            {
                _ungrouped = ungrouped;
                _grouped = grouped;
            }

            /// <summary>
            /// A plain sum, exact because the two lists never share a position.
            /// </summary>
            public Int32 Count => _ungrouped.Count + (_grouped?.Count ?? 0);

            /// <summary>
            /// Returns a struct enumerator, so foreach over Candidates uses this pattern method and
            /// no interface object is created.
            /// </summary>
            public Enumerator GetEnumerator()
            {
                return new Enumerator(_ungrouped, _grouped);
            }

            /// <summary>
            /// Merges the two ascending lists as in a merge-sort step, so positions come out in
            /// rule order; Current is -1 before the first MoveNext.
            /// </summary>
            public struct Enumerator
            {
                private readonly List<Int32> _ungrouped;
                private readonly List<Int32> _grouped;
                private Int32 _i;
                private Int32 _j;

                public Enumerator(List<Int32> ungrouped, List<Int32> grouped)
                {
                    _ungrouped = ungrouped;
                    _grouped = grouped;
                    _i = 0;
                    _j = 0;
                    Current = -1;
                }

                public Int32 Current { get; private set; }

                public Boolean MoveNext()
                {
                    var ungroupedRemains = _i < _ungrouped.Count;
                    var groupedRemains = _grouped is not null && _j < _grouped.Count;

                    // Ungrouped is taken when it has the smaller head or grouped is exhausted.
                    // Example: ungrouped [1, 4] and grouped [2, 3] yield 1, 2, 3, 4.
                    if (ungroupedRemains && (!groupedRemains || _ungrouped[_i] < _grouped[_j]))
                    {
                        Current = _ungrouped[_i++];
                        return true;
                    }

                    if (groupedRemains)
                    {
                        Current = _grouped[_j++];
                        return true;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// One level of the index: position lists per feature, plus optional sub-indexes for keys
        /// that must match the parent or an ancestor rather than the element.
        /// </summary>
        private sealed class KeyedRules
        {
            public Dictionary<String, List<Int32>> Ids { get; } = new Dictionary<String, List<Int32>>(StringComparer.OrdinalIgnoreCase);

            public Dictionary<String, List<Int32>> Classes { get; } = new Dictionary<String, List<Int32>>(StringComparer.OrdinalIgnoreCase);

            public Dictionary<String, List<Int32>> Tags { get; } = new Dictionary<String, List<Int32>>(StringComparer.OrdinalIgnoreCase);

            public Dictionary<String, List<Int32>> Attributes { get; } = new Dictionary<String, List<Int32>>(StringComparer.OrdinalIgnoreCase);

            public List<Int32> Root { get; } = new List<Int32>();

            public List<Int32> Ungrouped { get; } = new List<Int32>();

            /// <summary>
            /// Created on first use, only when some rule has a parent-relation key; Collect skips
            /// the parent lookup while it is null.
            /// </summary>
            public KeyedRules ParentRules { get; private set; }

            /// <summary>
            /// Created the same way, only for ancestor-relation keys.
            /// </summary>
            public KeyedRules AncestorRules { get; private set; }

            /// <summary>
            /// Per-element cache of ancestor unions; null unless caching was turned on after
            /// ancestor-keyed rules existed.
            /// </summary>
            public ConcurrentDictionary<IElement, List<Int32>> AncestorGroups { get; private set; }

            public void RememberAncestors(Boolean remember)
            {
                AncestorGroups = remember && AncestorRules is not null ? new ConcurrentDictionary<IElement, List<Int32>>() : null;
            }

            /// <summary>
            /// A null key array files the rule as ungrouped; otherwise the rule is filed under each
            /// key, so an element matching any one of them finds it.
            /// </summary>
            public void Add(SubjectKey[] keys, Int32 index)
            {
                if (keys is null)
                {
                    Ungrouped.Add(index);
                    return;
                }
                
                foreach (var key in keys)
                {
                    if (key.Relation != KeyRelation.Self)
                    {
                        // Parent and ancestor keys are stored as self keys in the sub-index, which
                        // Collect then looks up against the parent or each ancestor.
                        var sibling = key.Relation == KeyRelation.Parent ? (ParentRules ??= new KeyedRules()) : (AncestorRules ??= new KeyedRules());
                        sibling.Add(new[] { new SubjectKey(key.Kind, key.Name) }, index);
                        continue;
                    }

                    if (key.Kind == SubjectKeyKind.Root)
                    {
                        // Rules arrive in ascending order, so a repeated key from the same rule
                        // can only be the last entry; this check keeps one rule from appearing
                        // twice in a list.
                        if (Root.Count == 0 || Root[Root.Count - 1] != index)
                        {
                            Root.Add(index);
                        }

                        continue;
                    }

                    // Attribute is the only kind left for the default arm, since Root was handled
                    // above.
                    var keyed = key.Kind switch
                    {
                        SubjectKeyKind.Id => Ids,
                        SubjectKeyKind.Class => Classes,
                        SubjectKeyKind.Tag => Tags,
                        _ => Attributes,
                    };

                    if (!keyed.TryGetValue(key.Name, out var rules))
                    {
                        rules = new List<Int32>();
                        keyed.Add(key.Name, rules);
                    }

                    if (rules.Count == 0 || rules[rules.Count - 1] != index)
                    {
                        rules.Add(index);
                    }
                }
            }
        }

        /// <summary>
        /// Key and pseudo-element facts for a rule's selector, cached on CssStyleRule.IndexInfo so
        /// they are computed once per concrete rule and recomputed on each call for other rule
        /// types.
        /// </summary>
        internal sealed class SelectorInfo
        {
            private SelectorInfo(ISelector selector, ICssSelectorParser parser)
            {
                Keys = SubjectKeyVisitor.GetKeys(selector, parser);
                TargetsPseudo = selector is not null && PseudoElementSubjectVisitor.TargetsPseudoElement(selector);
            }

            public SubjectKey[] Keys { get; }

            public Boolean TargetsPseudo { get; }

            public static SelectorInfo Get(ICssStyleRule rule)
            {
                return rule is CssStyleRule concrete
                    ? concrete.IndexInfo ??= Create(rule)
                    : Create(rule);
            }

            private static SelectorInfo Create(ICssStyleRule rule)
            {
                // Takes the selector parser from the rule's owner context when available and
                // otherwise a new CssSelectorParser; it is used to parse pseudo-class arguments.
                return new SelectorInfo(rule.Selector, rule.Owner?.Context?.GetService<ICssSelectorParser>() ?? new CssSelectorParser());
            }
        }

        /// <summary>
        /// Declaration order ranks keys: Combinator treats values from Tag up as weak and IsBetter
        /// prefers lower values, so reordering changes which keys are chosen.
        /// </summary>
        internal enum SubjectKeyKind
        {
            Root,
            Id,
            Class,
            Tag,
            Attribute,
        }

        /// <summary>
        /// Where the keyed element sits relative to the element the rule applies to.
        /// </summary>
        internal enum KeyRelation
        {
            Self,
            Parent,
            Ancestor,
        }

        internal readonly struct SubjectKey
        {
            public SubjectKey(SubjectKeyKind kind, String name, KeyRelation relation = KeyRelation.Self)
            {
                Kind = kind;
                Name = name;
                Relation = relation;
            }

            public SubjectKeyKind Kind { get; }

            public String Name { get; }

            public KeyRelation Relation { get; }
        }

        /// <summary>
        /// Derives keys for a selector by visiting it; a null key array means no key was found and
        /// the rule stays ungrouped. Each visit method overwrites _keys, and nested parts are
        /// handled by fresh visitors through GetKeys.
        /// </summary>
        private sealed class SubjectKeyVisitor : ISelectorVisitor
        {
            /// <summary>
            /// Limits recursion into matching-function arguments; beyond this depth they give no
            /// keys.
            /// </summary>
            private const Int32 MaxArgumentDepth = 8;

            private readonly ISelector _selector;
            private readonly ICssSelectorParser _parser;
            private readonly Int32 _depth;
            private SubjectKey[] _keys;

            private SubjectKeyVisitor(ISelector selector, ICssSelectorParser parser, Int32 depth)
            {
                _selector = selector;
                _parser = parser;
                _depth = depth;
            }

            public static SubjectKey[] GetKeys(ISelector selector, ICssSelectorParser parser)
            {
                return GetKeys(selector, parser, 0);
            }

            private static SubjectKey[] GetKeys(ISelector selector, ICssSelectorParser parser, Int32 depth)
            {
                // A forced root pseudo-class keys on root; any other forced pseudo-class, and a
                // null selector, gives no keys.
                if (selector is ForcingPseudoClassSelector forced && forced.Name.Is(PseudoClassNames.Root))
                {
                    return new[] { new SubjectKey(SubjectKeyKind.Root, PseudoClassNames.Root) };
                }

                if (selector is null || selector is ForcingPseudoClassSelector)
                {
                    return null;
                }

                var visitor = new SubjectKeyVisitor(selector, parser, depth);
                selector.Accept(visitor);
                return visitor._keys;
            }

            void ISelectorVisitor.Id(String value)
            {
                Set(SubjectKeyKind.Id, value);
            }

            void ISelectorVisitor.Class(String name)
            {
                Set(SubjectKeyKind.Class, name);
            }

            void ISelectorVisitor.Type(String name)
            {
                // A tag key is taken only when the visited selector's specificity is exactly one
                // type selector, and never for "*", "&" or a name with a namespace bar.
                if (_selector.Specificity == Priority.OneTag &&
                    name != "*" &&
                    name != "&" &&
                    name.IndexOf('|') == -1)
                {
                    Set(SubjectKeyKind.Tag, name);
                }
            }

            void ISelectorVisitor.Attribute(String name, String op, String value)
            {
                // Only operators accepted by RequiresAttribute key on the name; names with a
                // namespace bar or a backslash escape are skipped.
                if (RequiresAttribute(op) &&
                    name.IndexOf('|') == -1 &&
                    name.IndexOf('\\') == -1)
                {
                    Set(SubjectKeyKind.Attribute, name);
                }
            }

            /// <summary>
            /// Leaves _keys unchanged, so this part gives no key.
            /// </summary>
            void ISelectorVisitor.Child(String name, Int32 step, Int32 offset, ISelector selector)
            {
            }

            void ISelectorVisitor.PseudoClass(String name)
            {
                if (name.Is(PseudoClassNames.Root))
                {
                    Set(SubjectKeyKind.Root, name);
                    return;
                }

                // Only the functions in MatchingFunctions, within the depth limit, give argument
                // keys; any other pseudo-class leaves _keys as it was.
                var arguments = _depth < MaxArgumentDepth ? GetArguments(name) : null;

                if (arguments is not null && _parser is not null)
                {
                    var argument = _parser.ParseSelector(arguments);

                    // The parser accepts some malformed input by syntax recovery. Restricting keys to
                    // exact arguments keeps them a superset without repeating recovery in the visitor.
                    if (argument is not null &&
                        argument.Text.Equals(arguments, StringComparison.Ordinal))
                    {
                        // The argument's keys replace any earlier ones and are computed one level
                        // deeper.
                        _keys = GetKeys(argument, _parser, _depth + 1);
                    }
                }
            }

            /// <summary>
            /// Pseudo-element parts give no key, so pseudo rules end up keyed by their host's
            /// features.
            /// </summary>
            void ISelectorVisitor.PseudoElement(String name)
            {
            }

            /// <summary>
            /// Every entry must give keys, because the rule can match through any of them; one
            /// unkeyable entry leaves the whole list without keys. Example: ".a, #b" gives Class a
            /// and Id b, while ".a, *" gives none.
            /// </summary>
            void ISelectorVisitor.List(IEnumerable<ISelector> selectors)
            {
                var keys = new List<SubjectKey>();

                foreach (var selector in selectors)
                {
                    var current = GetKeys(selector, _parser, _depth);

                    if (current is null)
                    {
                        return;
                    }

                    keys.AddRange(current);
                }

                _keys = keys.Count > 0 ? keys.ToArray() : null;
            }

            /// <summary>
            /// Subject keys come from the last compound; when they are missing or only Tag or
            /// Attribute, keys from a parent or ancestor compound are tried and win only if the
            /// subject has none or they are all Root, Id or Class. Example: "#nav a" yields Id nav
            /// with Ancestor relation instead of Tag a.
            /// </summary>
            void ISelectorVisitor.Combinator(IEnumerable<ISelector> selectors, IEnumerable<String> symbols)
            {
                var compounds = selectors.ToList();
                _keys = GetKeys(compounds.LastOrDefault(), _parser, _depth);

                if (compounds.Count > 1 &&
                    (_keys is null || _keys.All(key => key.Kind >= SubjectKeyKind.Tag)))
                {
                    var context = GetContextKeys(compounds, symbols.ToList());

                    if (context is not null &&
                        (_keys is null || context.All(key => key.Kind < SubjectKeyKind.Tag)))
                    {
                        _keys = context;
                    }
                }
            }

            /// <summary>
            /// Walks leftward from the compound before the subject while tracking its position,
            /// returning the keys of the first parent or ancestor compound whose keys are all self
            /// keys, relabelled with that relation; sibling positions and :host compounds are
            /// passed over. Example: ".menu &gt; li + a" passes li as a sibling and returns Class
            /// menu as Parent.
            /// </summary>
            private SubjectKey[] GetContextKeys(List<ISelector> compounds, List<String> symbols)
            {
                var position = Position.SelfOrSibling;

                // symbols[i] joins compounds[i] to compounds[i + 1], so each step applies the
                // combinator on the right of the compound being examined.
                for (var i = Math.Min(compounds.Count - 2, symbols.Count - 1); i >= 0; i--)
                {
                    position = Move(position, symbols[i]);

                    if (position == Position.Unknown)
                    {
                        // An unrecognised combinator makes later positions unknowable, so no
                        // context key is used at all.
                        return null;
                    }

                    var relation = position switch
                    {
                        Position.Parent => KeyRelation.Parent,
                        Position.Ancestor => KeyRelation.Ancestor,
                        _ => KeyRelation.Self,
                    };

                    if (relation == KeyRelation.Self ||
                        compounds[i].Text.StartsWith(":host", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    var keys = GetKeys(compounds[i], _parser, _depth);

                    if (keys is not null && keys.All(key => key.Relation == KeyRelation.Self))
                    {
                        return keys.Select(key => new SubjectKey(key.Kind, key.Name, relation)).ToArray();
                    }
                }

                return null;
            }

            private enum Position
            {
                Unknown,
                SelfOrSibling,
                Parent,
                ParentSibling,
                Ancestor,
                AncestorSibling,
            }

            /// <summary>
            /// Moves one compound leftward: a child combinator reaches the parent only from the
            /// subject's level and an ancestor from anywhere else, a descendant combinator always
            /// reaches an ancestor, and sibling combinators stay on the same tree level.
            /// </summary>
            private static Position Move(Position position, String combinator)
            {
                if (combinator == CombinatorSymbols.Child)
                {
                    return position == Position.SelfOrSibling ? Position.Parent : Position.Ancestor;
                }

                if (combinator == CombinatorSymbols.Descendant)
                {
                    return Position.Ancestor;
                }

                if (combinator == CombinatorSymbols.Adjacent || combinator == CombinatorSymbols.Sibling)
                {
                    return position switch
                    {
                        Position.SelfOrSibling => Position.SelfOrSibling,
                        Position.Parent or Position.ParentSibling => Position.ParentSibling,
                        _ => Position.AncestorSibling,
                    };
                }

                return Position.Unknown;
            }

            /// <summary>
            /// Keeps only the best keys among the parts as ranked by IsBetter; parts that give no
            /// keys are ignored.
            /// </summary>
            void ISelectorVisitor.Many(IEnumerable<ISelector> selectors)
            {
                foreach (var selector in selectors)
                {
                    var current = GetKeys(selector, _parser, _depth);

                    if (current is not null && (_keys is null || IsBetter(current, _keys)))
                    {
                        _keys = current;
                    }
                }
            }

            /// <summary>
            /// An empty operator is a bare presence test, and each listed operator can only match
            /// when the attribute exists.
            /// </summary>
            private static Boolean RequiresAttribute(String op)
            {
                return op.Length == 0 || op == "=" ||
                    op == "~=" || op == "|=" || op == "^=" ||
                    op == "$=" || op == "*=";
            }

            private static readonly String[] MatchingFunctions = new String[]
            {
                PseudoClassNames.Is,
                PseudoClassNames.Where,
                PseudoClassNames.Matches,
            };

            /// <summary>
            /// For a name made of a function name, "(", text and ")", returns the text; the length
            /// check demands at least one character inside. Example: a 2-character function name in
            /// a 6-character name yields 2 characters from position 3.
            /// </summary>
            private static String GetArguments(String pseudoClass)
            {
                foreach (var function in MatchingFunctions)
                {
                    if (pseudoClass.Length > function.Length + 2 &&
                        pseudoClass.StartsWith(function, StringComparison.OrdinalIgnoreCase) &&
                        pseudoClass[function.Length] == '(' &&
                        pseudoClass[pseudoClass.Length - 1] == ')')
                    {
                        return pseudoClass.Substring(function.Length + 1, pseudoClass.Length - function.Length - 2);
                    }
                }

                return null;
            }

            /// <summary>
            /// Replaces any earlier keys with one key; a null or empty name leaves them as they
            /// were.
            /// </summary>
            private void Set(SubjectKeyKind kind, String name)
            {
                if (!String.IsNullOrEmpty(name))
                {
                    _keys = new[] { new SubjectKey(kind, name) };
                }
            }

            /// <summary>
            /// Prefers keys that all apply to the element itself over ones needing a parent or
            /// ancestor, then fewer keys, then for single keys the lower kind, so an Id key beats a
            /// Class key.
            /// </summary>
            private static Boolean IsBetter(SubjectKey[] keys, SubjectKey[] current)
            {
                var sameCandidate = keys.All(key => key.Relation == KeyRelation.Self);
                var currentCandidate = current.All(key => key.Relation == KeyRelation.Self);

                if (sameCandidate != currentCandidate)
                {
                    return sameCandidate;
                }

                return keys.Length < current.Length || keys.Length == 1 && current.Length == 1 && keys[0].Kind < current[0].Kind;
            }
        }
    }
}
