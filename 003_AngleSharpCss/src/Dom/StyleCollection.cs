using AngleSharp.Css.Values;
using AngleSharp.Dom;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace AngleSharp.Css.Dom
{
    internal sealed class StyleCollection : IStyleCollection
    {
        #region Fields

        private readonly IEnumerable<ICssStyleSheet> _defaultSheets;
        private readonly IEnumerable<ICssStyleSheet> _sheets;
        private readonly IRenderDevice _device;
        private readonly IDocument? _document;

        private List<ICssStyleRule>? _rules;
        private List<int>? _layerRanks;
        private StyleRuleIndex? _index;
        private List<RuleMatch>? _matches;

        // The number of leading rules that come from the default sheets.
        private int _defaultRuleCount;

        // The `@property` declarations over this collection's rules: the
        // in-sheet `@property` rules and the document's scripted registrations.
        private CssPropertyRegistry? _registry;

        // The inputs `CollectRules` reads, in the order it reads them: each
        // active sheet, each rule, each selector and nested rule list, and the
        // document's scripted registrations.
        private List<object>? _signature;

        private StyleCollection? _outer;

        // Sentinel recorded in the signature between the default and the
        // author sheets.
        private static readonly object AuthorSheets = new();

        #endregion

        #region ctor

        public StyleCollection(IEnumerable<ICssStyleSheet> sheets, IRenderDevice device)
            : this(Enumerable.Empty<ICssStyleSheet>(), sheets, device)
        {
        }

        public StyleCollection(IEnumerable<ICssStyleSheet> defaultSheets, IEnumerable<ICssStyleSheet> sheets, IRenderDevice device, IElement? scope = null, IDocument? document = null)
        {
            _defaultSheets = defaultSheets;
            _sheets = sheets;
            _device = device;
            // Without an explicit document, the scope's owner supplies the scripted registrations.
            _document = document ?? scope?.Owner;
            Scope = scope;
        }

        #endregion

        #region Properties

        public IRenderDevice Device => _device;

        /// <summary>
        /// The element this collection belongs to, or null for the collection
        /// of the whole document.
        /// </summary>
        internal IElement? Scope { get; }

        /// <summary>
        /// The collection of the enclosing container, or null when there is
        /// none. It is resolved through the provider on first demand.
        /// </summary>
        internal StyleCollection? Outer
        {
            // A null result is not cached, so the provider runs again on each access until it
            // yields a collection.
            get => _outer ??= OuterProvider?.Invoke();
        }

        internal Func<StyleCollection?>? OuterProvider { get; set; }

        #endregion

        #region Methods

        public IEnumerator<ICssStyleRule> GetEnumerator()
        {
            return GetRules().GetEnumerator();
        }

        internal List<ICssStyleRule> GetRules()
        {
            return _rules ??= CollectRules();
        }

        /// <summary>
        /// The index over these rules, built on first demand from
        /// <see cref="GetRules"/>.
        /// </summary>
        internal StyleRuleIndex GetIndex()
        {
            return _index ??= new StyleRuleIndex(GetRules());
        }

        /// <summary>
        /// Takes the match buffer this collection's previous use returned,
        /// leaving null for a concurrent one to allocate its own.
        /// </summary>
        internal List<RuleMatch> TakeMatches()
        {
            // The exchange hands the buffer to exactly one caller. A concurrent caller gets null
            // and allocates a new list.
            return Interlocked.Exchange(ref _matches, null) ?? new List<RuleMatch>();
        }

        /// <summary>
        /// Clears a buffer taken from <see cref="TakeMatches"/> and returns it,
        /// keeping its capacity, so the next use does not grow it again.
        /// </summary>
        internal void ReturnMatches(List<RuleMatch> matches)
        {
            matches.Clear();
            // When two buffers are returned, the last write wins and the other is dropped.
            Volatile.Write(ref _matches, matches);
        }

        /// <summary>The cascade layer rank of the rule at the given index.</summary>
        internal int GetLayerRank(int index)
        {
            // `GetRules` fills the ranks, which run parallel to the rule list, so the index is a
            // rule's position there.
            GetRules();
            return _layerRanks![index];
        }

        /// <summary>
        /// How many of the rules GetRules gathers - the leading ones - come from
        /// the supplied default sheets.
        /// </summary>
        internal int GetDefaultRuleCount()
        {
            GetRules();
            return _defaultRuleCount;
        }

        internal CssPropertyRegistry GetRegistrations()
        {
            GetRules();
            return _registry!;
        }

        internal bool HasSameRules(StyleCollection other)
        {
            // Device and scope are not recorded in the signature, so they are compared here.
            if (!ReferenceEquals(_device, other._device) || !ReferenceEquals(Scope, other.Scope))
            {
                return false;
            }

            GetRules();
            other.GetRules();
            var signature = _signature!;
            var otherSignature = other._signature!;

            if (signature.Count != otherSignature.Count)
            {
                return false;
            }

            for (var index = 0; index < signature.Count; index++)
            {
                // This compares by reference only. A rule edited in place keeps the same object
                // and is not seen as a change.
                if (!ReferenceEquals(signature[index], otherSignature[index]))
                {
                    return false;
                }
            }

            return true;
        }

        private List<ICssStyleRule> CollectRules()
        {
            var rules = new List<ICssStyleRule>();
            var layers = new List<Layer>();
            _registry = new CssPropertyRegistry();
            _signature = new List<object>();
            AddRules(rules, layers, _defaultSheets);
            // Default rules always come first in the list, so this count splits the list by
            // origin.
            _defaultRuleCount = rules.Count;
            // The sentinel stops a sheet moved between the default and the author list from
            // leaving the same signature.
            _signature.Add(AuthorSheets);
            AddRules(rules, layers, WithoutEarlierDuplicates(_sheets));

            // Scripted registrations are registered after every in-sheet `@property` rule has been
            // walked.
            var scripted = _document is null ? null : CssScriptPropertyRegistrations.Get(_document);

            if (scripted is not null)
            {
                _signature.Add(scripted);
                _registry.RegisterAll(scripted);
            }

            // Layers are kept as objects until now because a later `@layer` statement can still
            // add layers and shift ranks. Ranks are only final once both origins are walked.
            _layerRanks = layers.ConvertAll(static model => model.Rank);
            return rules;
        }

        // Walks the enabled sheets whose media match and expands every nested
        // styling rule into the list, then assigns the cascade layer ranks.
        private void AddRules(List<ICssStyleRule> rules, List<Layer> layers, IEnumerable<ICssStyleSheet> sheets)
        {
            var layer = new Layer();

            foreach (var sheet in sheets)
            {
                if (!sheet.IsDisabled && sheet.Media.Validate(_device))
                {
                    _signature!.Add(sheet);
                    AddRules(rules, layers, sheet.Rules, layer);
                }
            }

            // Each call has its own root and starts counting at 0, so default and author ranks
            // both begin at 0 and are comparable only within one origin.
            layer.AssignRanks(default);
        }

        /// <summary>
        /// The sheets without those that have a later sheet of the same URL,
        /// media, disabled state and rule count. Sheets without a URL and
        /// sheets with layers are always kept.
        /// </summary>
        private static IEnumerable<ICssStyleSheet> WithoutEarlierDuplicates(IEnumerable<ICssStyleSheet> sheets)
        {
            var list = sheets as IReadOnlyList<ICssStyleSheet> ?? sheets.ToList();
            HashSet<int>? duplicates = null;
            Dictionary<string, int>? seen = null;

            // Walking from the end keeps the last copy of each sheet and drops the earlier ones.
            for (var index = list.Count - 1; index >= 0; index--)
            {
                var sheet = list[index];
                var href = sheet.Href;

                // Dropping an earlier copy of a sheet with layers would move where its layers are
                // first resolved, and that would change their ranks.
                if (string.IsNullOrEmpty(href) || HasLayers(sheet.Rules))
                {
                    continue;
                }

                // The newline separators keep fields from running together. Without them, URL "a"
                // with media "bc" and URL "ab" with media "c" would give the same key.
                var key = $"{href}\n{sheet.Media.MediaText}\n{(sheet.IsDisabled ? "1" : "0")}\n{sheet.Rules.Length}";
                seen ??= new(StringComparer.Ordinal);

                if (seen.TryGetValue(key, out var later))
                {
                    duplicates ??= new();
                    duplicates.Add(index);
                }
                else
                {
                    seen.Add(key, index);
                }
            }

            // With no duplicates, the list is returned as is, without a filter.
            return duplicates is null ? list : list.Where((_, index) => !duplicates.Contains(index));
        }

        private static bool HasLayers(ICssRuleList rules)
        {
            foreach (var rule in rules)
            {
                if (rule is ICssLayerRule || rule is ICssGroupingRule grouping && HasLayers(grouping.Rules))
                {
                    return true;
                }
            }

            return false;
        }

        private void AddRules(List<ICssStyleRule> rules, List<Layer> layers, ICssRuleList list, Layer layer)
        {
            foreach (var rule in list)
            {
                _signature!.Add(rule);

                switch (rule)
                {
                    case ICssStyleRule styleRule:
                        // The selector is recorded so that replacing a rule's selector object
                        // makes the signature differ.
                        _signature.Add(styleRule.Selector);
                        rules.Add(styleRule);
                        layers.Add(layer);
                        // Nested rules follow the rule they are nested in.
                        AddRules(rules, layers, styleRule.Rules, layer);
                        break;

                    case CssPropertyRule property:
                        if (property.CreateRegistration() is { } registration)
                        {
                            _registry!.Register(registration);
                        }

                        break;

                    case ICssMediaRule media when media.IsValid(_device):
                        // The nested list is recorded only while the condition holds, so a change
                        // in validity changes the signature.
                        _signature.Add(media.Rules);
                        AddRules(rules, layers, media.Rules, layer);
                        break;

                    case ICssSupportsRule condition when condition.IsValid(_device):
                        _signature.Add(condition.Rules);
                        AddRules(rules, layers, condition.Rules, layer);
                        break;

                    case ICssDocumentRule document when document.IsValid(_device):
                        _signature.Add(document.Rules);
                        AddRules(rules, layers, document.Rules, layer);
                        break;

                    case ICssScopeRule scope:
                        _signature.Add(scope.Rules);
                        AddRules(rules, layers, scope.Rules, layer);
                        break;

                    case ICssLayerRule { IsStatement: true } statement:
                        // Declares the listed layers in the given order.
                        foreach (var path in statement.Name.Split(','))
                        {
                            // Comma-separated names may carry spaces, which `Resolve` trims.
                            layer.Resolve(path);
                        }

                        break;

                    case ICssLayerRule cascadeLayer:
                        // An anonymous layer can never be found by name, so each anonymous block
                        // is a layer of its own.
                        AddRules(rules, layers, cascadeLayer.Rules, string.IsNullOrWhiteSpace(cascadeLayer.Name)
                            ? layer.AddAnonymous()
                            : layer.Resolve(cascadeLayer.Name));
                        break;
                }
            }
        }

        #endregion

        #region Nested classes

        /// <summary>
        /// One node in the cascade layer order: a named layer, an anonymous one
        /// or the root over all of them. Ranks are assigned after the children's,
        /// in declaration order.
        /// </summary>
        private sealed class Layer
        {
            private readonly Dictionary<string, Layer> _named = new(StringComparer.Ordinal);
            private readonly List<Layer> _children = [];

            public int Rank { get; private set; }

            public Layer Resolve(string name)
            {
                var current = this;

                foreach (var part in name.Split('.'))
                {
                    // Dotted names nest, so "a.b" is layer b inside layer a. Trimming makes "a .
                    // b" the same layer.
                    var step = part.Trim();

                    if (!current._named.TryGetValue(step, out var layer))
                    {
                        layer = new Layer();
                        current._named.Add(step, layer);
                        current._children.Add(layer);
                    }

                    current = layer;
                }

                return current;
            }

            public Layer AddAnonymous()
            {
                var layer = new Layer();
                _children.Add(layer);
                return layer;
            }

            /// <summary>
            /// Ranks are assigned children first, so a layer ranks above everything nested in it,
            /// and the root, which holds unlayered rules, ranks highest. For a root with layers A
            /// and B, where A holds A.x: A.x gets 0, A gets 1, B gets 2 and the root gets 3.
            /// </summary>
            public int AssignRanks(int next)
            {
                foreach (var child in _children)
                {
                    next = child.AssignRanks(next);
                }

                Rank = next;
                return next + 1;
            }
        }
        #endregion

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
