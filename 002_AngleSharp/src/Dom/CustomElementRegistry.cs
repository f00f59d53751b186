/*
 * Keeps the custom element definitions of one document and drives element upgrades and lifecycle
 * callbacks. Define checks the name, asks the ICustomElementHost service to describe the
 * constructor, stores the definition, upgrades the matching elements in the document, and then
 * completes any task returned by WhenDefined. Per-element state, definition and "is" value live in
 * a weak table keyed by element, and move to the new document's registry when an element changes
 * documents. Reactions go through Schedule: while PushReactions has opened a queue on the current
 * thread, they wait until PopReactions; otherwise they run at once.
 */
namespace AngleSharp.Dom
{
    using AngleSharp.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using AngleSharp.Html.Dom;
    using AngleSharp.Text;

    /// <summary>
    /// Represents a registry of custom elements.
    /// </summary>
    [DomName("CustomElementRegistry")]
    [DomExposed("Window")]
    public sealed class CustomElementRegistry
    {
        #region ReactionQueue

        /// <summary>
        /// Groups reactions by element in the order each element was first seen, keeping add order
        /// within an element. For example, adding A1, B1, A2 runs A1, A2, B1.
        /// </summary>
        sealed class ReactionQueue
        {
            readonly List<KeyValuePair<Element, List<Action>>> _elements = new();

            public void Add(Element element, Action reaction)
            {
                foreach (var pair in _elements)
                {
                    // Compares by identity, so two distinct elements never share one reaction
                    // list.
                    if (ReferenceEquals(pair.Key, element))
                    {
                        pair.Value.Add(reaction);
                        return;
                    }
                }

                _elements.Add(new KeyValuePair<Element, List<Action>>(element, new List<Action>() { reaction }));
            }

            public void Run()
            {
                foreach (var pair in _elements)
                {
                    foreach (var reaction in pair.Value)
                    {
                        // PopReactions has already removed this queue from the stack, so reactions
                        // scheduled from here go to the outer queue or run at once, and never into
                        // the lists being enumerated.
                        reaction();
                    }
                }
            }
        }

        #endregion

        #region Fields

        private const string IsAttribute = "is";

        /// <summary>
        /// Hyphenated names that IsValidName rejects even though they pass its character and dash
        /// checks.
        /// </summary>
        static readonly HashSet<String> ReservedNames = new(StringComparer.Ordinal)
        {
            "annotation-xml", "color-profile", "font-face", "font-face-src",
            "font-face-uri", "font-face-format", "font-face-name",
            "missing-glyph"
        };

        private readonly Dictionary<String, CustomElementDefinition> _definitions = new(StringComparer.Ordinal);
        /// <summary>
        /// Tasks handed out by WhenDefined for names not yet defined; Define completes and removes
        /// the entry.
        /// </summary>
        private readonly Dictionary<String, TaskCompletionSource<Object>> _pending = new(StringComparer.Ordinal);
        /// <summary>
        /// A weak table, so this data does not keep removed elements alive; GetOrCreateValue adds a
        /// default entry on first use.
        /// </summary>
        private readonly ConditionalWeakTable<Element, CustomElementData> _elements = new();
        private readonly Document _document;
        /// <summary>
        /// True only while the host describes a constructor, so a nested Define in that window
        /// throws NotSupported.
        /// </summary>
        private Boolean _isDefining;
        /// <summary>
        /// Set when a defined element moves in from another document, so HasDefinitions is true
        /// even if this registry defines nothing.
        /// </summary>
        private Boolean _hasAdoptedElements;
        /// <summary>
        /// Records that an upgrade happened while loading, so ParsingFinished marks the document as
        /// mutated once.
        /// </summary>
        private Boolean _hasUpgradesOfParse;

        /// <summary>
        /// Each thread has its own stack, which stays null until its first PushReactions.
        /// </summary>
        [ThreadStatic]
        static Stack<ReactionQueue>? s_reactions;
        /// <summary>
        /// Shared by all registries and threads; set after the first successful Define and never
        /// cleared here.
        /// </summary>
        private static Boolean s_isInUse;

        #endregion

        internal CustomElementRegistry(Document document)
        {
            _document = document;
        }

        internal Boolean HasDefinitions => _definitions.Count > 0 || _hasAdoptedElements;

        internal void MarkHasAdoptedElements() => _hasAdoptedElements = true;

        /// <summary>
        /// Creates the registry on first use and stores it on the document, so later calls return
        /// the same instance.
        /// </summary>
        private static CustomElementRegistry Of(Document document) =>
            document.CustomElements ??= new CustomElementRegistry(document);

        /// <summary>
        /// Returns null when the element has no owner, the owner has no registry, or there is no
        /// entry; unlike GetOrAddData it creates nothing.
        /// </summary>
        private static CustomElementData? GetData(Element element) =>
            element.Owner?.CustomElements is { } registry && registry._elements.TryGetValue(element, out var data) ? data : null;

        /// <summary>
        /// Requires an owner document; creates the registry and the entry when missing.
        /// </summary>
        private static CustomElementData GetOrAddData(Element element) => Of(element.Owner!)._elements.GetOrCreateValue(element);

        /// <summary>
        /// Elements with no data read as Uncustomized.
        /// </summary>
        private static CustomElementState GetState(Element element) => GetData(element)?.State ?? CustomElementState.Uncustomized;

        private static CustomElementDefinition? GetDefinition(Element element) => GetData(element)?.Definition;

        internal static String? GetIsValue(Element element) => GetData(element)?.IsValue;

        /// <summary>
        /// A null value is ignored, so this never clears an existing value and never creates data
        /// for plain elements.
        /// </summary>
        internal static void SetIsValue(Element element, String? value)
        {
            if (value != null)
            {
                GetOrAddData(element).IsValue = value;
            }
        }

        /// <summary>
        /// If the source has no "is" value, the target keeps whatever it had.
        /// </summary>
        internal static void CopyIsValue(Element source, Element target) => SetIsValue(target, GetIsValue(source));

        internal static void NotifyAttributeChanged(Element element, String name, String? oldValue, String? newValue, String? namespaceUri)
        {
            // Goes to the registry that holds the definition, which can differ from the owner's
            // registry after the element moved.
            GetDefinition(element)?.Registry.AttributeChanged(element, name, oldValue, newValue, namespaceUri);
            // Every change of an attribute passes here, so the element's own steps run here too.
            element.AttributeChanged(name, oldValue, newValue, namespaceUri);
        }

        /// <summary>
        /// Runs on the old document's registry. The entry is removed from the new table first
        /// because adding an existing key would throw. Only defined elements mark the new registry
        /// and get an adoptedCallback, scheduled by their defining registry.
        /// </summary>
        internal void ElementMoved(Element element, Document oldDocument, Document newDocument)
        {
            if (_elements.TryGetValue(element, out var data))
            {
                _elements.Remove(element);
                var newRegistry = Of(newDocument);
                newRegistry._elements.Remove(element);
                newRegistry._elements.Add(element, data);

                if (data.Definition is { } definition)
                {
                    newRegistry.MarkHasAdoptedElements();
                    definition.Registry.ElementAdopted(element, oldDocument, newDocument);
                }
            }
        }

        internal void ParsingFinished()
        {
            // Upgrades that happened while the document was loading mark the
            // document as mutated once parsing completes.
            if (_hasUpgradesOfParse)
            {
                _hasUpgradesOfParse = false;
                _document.MarkMutated();
            }
        }

        #region Registration

        /// <summary>
        /// Defines a custom element with the given name and constructor.
        /// </summary>
        /// <param name="name">The name of the element.</param>
        /// <param name="constructor">The element's constructor.</param>
        /// <param name="options">An optional options instance.</param>
        [DomName("define")]
        public void Define(String name, Object constructor, ElementDefinitionOptions? options = null)
        {
            // Order of checks: name syntax, then re-entry and duplicates, then the extends target,
            // then the host. Any failure throws before a definition is stored.
            if (!IsValidName(name))
            {
                throw new DomException(DomError.Syntax);
            }

            // Rejects a nested Define, a name already taken, or a constructor already registered
            // under another name.
            if (_isDefining || _definitions.ContainsKey(name) ||
                _definitions.Values.Any(m => Equals(m.Constructor, constructor)))
            {
                throw new DomException(DomError.NotSupported);
            }

            var extends = options?.Extends;
            var localName = name;

            // The extends target must be a built-in name. A valid custom name, or a name the
            // document turns into an unknown element, is rejected. With extends "p", the
            // definition "my-p" gets local name "p".
            if (extends is not null)
            {
                if (IsValidName(extends) || _document.CreateElement(extends) is IHtmlUnknownElement)
                {
                    throw new DomException(DomError.NotSupported);
                }

                localName = extends;
            }

            var host = _document.Context.GetService<ICustomElementHost>() ?? throw new DomException(DomError.NotSupported); ;
            _isDefining = true;
            CustomElementDescription description;

            // The finally block clears the flag even if Describe throws, and in that case nothing
            // is stored.
            try
            {
                description = host.Describe(_document, constructor);
            }
            finally
            {
                _isDefining = false;
            }

            _definitions[name] = new CustomElementDefinition(this, name, localName, constructor, description);
            Volatile.Write(ref s_isInUse, true);
            // Upgrades are scheduled. With an open reaction queue they run only at PopReactions,
            // which is after the pending task below is completed.
            UpgradeTree(_document);

            if (_pending.TryGetValue(name, out var task))
            {
                _pending.Remove(name);
                task.TrySetResult(constructor);
            }
        }

        /// <summary>
        /// Retrieves the constructor function, if any, associated with the
        /// given local name.
        /// </summary>
        /// <param name="name">The element's name.</param>
        /// <returns>The constructor or null.</returns>
        public Object? Get(String name)
        {
            // A null name returns null instead of reaching the dictionary.
            if (name != null && _definitions.TryGetValue(name, out var definition))
            {
                return definition.Constructor;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the name given to the defined element, if defined.
        /// </summary>
        /// <param name="constructor">The element's constructor.</param>
        /// <returns>The elements defined name or null.</returns>
        [DomName("getName")]
        public String? GetName(Object constructor)
        {
            return FindDefinition(constructor)?.Name;
        }

        /// <summary>
        /// Returns a promise that resolves once the given custom element
        /// with the specified name to be defined.
        /// </summary>
        /// <param name="name">The name of the custom element.</param>
        /// <returns>The promise that resolves as soon as the element is defined.</returns>
        [DomName("whenDefined")]
        public Task<Object?> WhenDefined(String name)
        {
            // An invalid name yields a faulted task instead of an exception.
            if (!IsValidName(name))
            {
                return Task.FromException<Object?>(new DomException(DomError.Syntax));
            }

            if (_definitions.TryGetValue(name, out var definition))
            {
                return Task.FromResult<Object?>(definition.Constructor);
            }

            // Repeated calls for the same undefined name share one task.
            if (!_pending.TryGetValue(name, out var task))
            {
                task = new TaskCompletionSource<Object>();
                _pending[name] = task;
            }

            return task.Task!;
        }

        /// <summary>
        /// Schedules and processes an upgrade for the given node's subtree.
        /// </summary>
        /// <param name="root">The node or element to upgrade.</param>
        [DomName("upgrade")]
        public void Upgrade(INode root)
        {
            // Roots that are not Node instances are ignored.
            if (root is Node node)
            {
                UpgradeTree(node);
            }
        }

        /// <summary>
        /// Finds the definition corresponding to the given constructor.
        /// </summary>
        /// <param name="constructor">The constructor to lookup.</param>
        /// <returns>The definition or null.</returns>
        public CustomElementDefinition? FindDefinition(Object? constructor)
        {
            // Linear scan using Equals, the same comparison Define uses to reject reused
            // constructors.
            return constructor is not null ?
                _definitions.Values.FirstOrDefault(m => Equals(m.Constructor, constructor)) :
                null;
        }

        /// <summary>
        /// Creates a new element based on the given definition.
        /// </summary>
        /// <param name="definition">The definition to use for creation.</param>
        /// <returns>The created element.</returns>
        public IElement CreateElement(CustomElementDefinition definition)
        {
            // Marks the element Custom right away without calling the host's Construct. For "my-p"
            // extending "p", it creates a "p" element whose is value is "my-p".
            var element = _document.CreateUncustomizedElement(definition.LocalName);
            var data = GetOrAddData(element);
            data.Definition = definition;
            data.State = CustomElementState.Custom;

            if (definition.Name != definition.LocalName)
            {
                data.IsValue = definition.Name;
            }

            return element;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Checks whether the given name is a valid name for an element that
        /// can be used with the CustomElementRegistry.
        /// </summary>
        /// <param name="name">The name to check.</param>
        /// <returns>True if the given name is valid, otherwise false.</returns>
        public static Boolean IsValidName(String name)
        {
            // Needs a lowercase ASCII first letter, only name characters, and at least one dash.
            // "my-el" passes; "myel" has no dash, "My-el" starts uppercase, and "font-face" is
            // reserved.
            if (name is null || name.Length == 0 || name[0] < 'a' || name[0] > 'z' || ReservedNames.Contains(name))
            {
                return false;
            }

            var hasDash = false;

            for (var i = 0; i < name.Length; i++)
            {
                var c = name[i];
                hasDash |= c == '-';

                if (!IsNameCharacter(c))
                {
                    return false;
                }
            }

            return hasDash;
        }

        /// <summary>
        /// No range covers the ASCII uppercase letters, so any of them makes a name invalid.
        /// </summary>
        static Boolean IsNameCharacter(Char c) =>
            c == '-' ||
            c == '.' ||
            c == '_' ||
            c == '\u00b7' ||
            ('0' <= c && c <= '9') ||
            ('a' <= c && c <= 'z') ||
            ('\u00c0' <= c && c <= '\u00d6') ||
            ('\u00d8' <= c && c <= '\u00f6') ||
            ('\u00f8' <= c && c <= '\u037d') ||
            ('\u037f' <= c && c <= '\u1fff') ||
            ('\u200c' <= c && c <= '\u200d') ||
            ('\u203f' <= c && c <= '\u2040') ||
            ('\u2070' <= c && c <= '\u218f') ||
            ('\u2c00' <= c && c <= '\u2fef') ||
            ('\u3001' <= c && c <= '\udfff') ||
            ('\uf900' <= c && c <= '\ufdcf') ||
            ('\ufdf0' <= c && c <= '\ufffd');

        /// <summary>
        /// Checks whether the specified element is a custom element that is already defined.
        /// </summary>
        /// <param name="element">The element to check.</param>
        /// <returns>True if it is an HTML element and the name and element are valid for definition, otherwise false.</returns>
        internal static Boolean IsDefined(IElement element)
        {
            // Only HTML elements that are custom element candidates can be undefined.
            if (element.NamespaceUri.Is(NamespaceNames.HtmlUri) &&
                element is Element e)
            {
                // Returns false only for HTML candidates that are not yet Custom. A plain div is
                // true, and "my-el" before its Define is false.
                if (IsValidName(element.LocalName) ||
                    GetIsValue(e) is not null ||
                    element.HasAttribute(IsAttribute))
                {
                    return GetState(e) == CustomElementState.Custom;
                }
            }

            return true;
        }

        #endregion

        #region Reactions

        /// <summary>
        /// Upgrades at once instead of scheduling, unlike a clone.
        /// </summary>
        internal void ElementCreated(Element element) => TryUpgrade(element);

        internal void ElementCloned(Element element) => Schedule(element, () => TryUpgrade(element));

        /// <summary>
        /// Only inserts into a connected tree count. Elements are collected first, so reactions
        /// that change the tree do not change the visit list. Each reaction reads the state when it
        /// runs: Uncustomized tries an upgrade, which makes its own connectedCallback; Custom gets
        /// connectedCallback; Constructing and Failed do nothing.
        /// </summary>
        internal void NodeInserted(Node node)
        {
            if (IsConnected(node))
            {
                var elements = GetElements(node).ToArray();

                foreach (var element in elements)
                {
                    Schedule(element, () =>
                    {
                        var state = GetState(element);

                        if (state == CustomElementState.Uncustomized)
                        {
                            TryUpgrade(element);
                        }
                        else if (state == CustomElementState.Custom)
                        {
                            Call(element, "connectedCallback");
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Does not check the connection, and reads the state when scheduling. Only elements that
        /// are Custom then get disconnectedCallback.
        /// </summary>
        internal void NodeRemoved(Node node)
        {
            var elements = GetElements(node).ToArray();

            foreach (var element in elements)
            {
                if (GetState(element) == CustomElementState.Custom)
                {
                    Schedule(element, () => Call(element, "disconnectedCallback"));
                }
            }
        }

        internal void AttributeChanged(Element element, String name, String? oldValue, String? newValue, String? namespaceUri)
        {
            var data = GetData(element);

            // Only observed attributes of elements already Custom are reported; changes made
            // during construction are not.
            if (data?.State == CustomElementState.Custom && data.Definition is { } definition && definition.IsObserving(name))
            {
                Schedule(element, () => Call(element, "attributeChangedCallback", name, oldValue, newValue, namespaceUri));
            }
        }

        internal void ElementAdopted(Element element, Document oldDocument, Document newDocument)
        {
            if (GetState(element) == CustomElementState.Custom)
            {
                Schedule(element, () => Call(element, "adoptedCallback", oldDocument, newDocument));
            }
        }

        /// <summary>
        /// Each push must be matched by a PopReactions on the same thread; a pop with no open queue
        /// fails.
        /// </summary>
        public static void PushReactions()
        {
            (s_reactions ??= new Stack<ReactionQueue>()).Push(new ReactionQueue());
        }

        public static void PopReactions()
        {
            s_reactions!.Pop().Run();
        }

        public static Boolean IsInUse => Volatile.Read(ref s_isInUse);

        /// <summary>
        /// Runs only if the element's definition has that callback, as Call checks.
        /// </summary>
        internal static void NotifyFormReset(Element element) => Schedule(element, () => Call(element, "formResetCallback"));

        /// <summary>
        /// Adds the reaction to the innermost open queue of this thread, or runs it now when none
        /// is open.
        /// </summary>
        private static void Schedule(Element element, Action reaction)
        {
            var queue = s_reactions;

            if (queue is not null && queue.Count > 0)
            {
                queue.Peek().Add(element, reaction);
                return;
            }

            reaction();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Collects the elements first, then schedules an upgrade for each one whose state is still
        /// Uncustomized.
        /// </summary>
        private void UpgradeTree(Node root)
        {
            var elements = GetElements(root).ToArray();

            foreach (var element in elements)
            {
                // Elements without data read as Uncustomized and are tried too; Custom, Constructing
                // and Failed ones are skipped.
                if (GetState(element) == CustomElementState.Uncustomized)
                {
                    Schedule(element, () => TryUpgrade(element));
                }
            }
        }

        /// <summary>
        /// Only Uncustomized HTML elements with a matching definition are tried. Setting
        /// Constructing before Construct makes a nested attempt on the same element return early. A
        /// failed construct leaves the element Failed, and it is never tried again because only
        /// Uncustomized elements are.
        /// </summary>
        private void TryUpgrade(Element element)
        {
            if (GetState(element) != CustomElementState.Uncustomized || !element.NamespaceUri.Is(NamespaceNames.HtmlUri))
            {
                return;
            }

            var definition = Lookup(element);
            if (definition is null)
            {
                return;
            }

            var elementData = GetOrAddData(element);
            elementData.State = CustomElementState.Constructing;
            elementData.Definition = definition;

            if (!_document.Context.GetService<ICustomElementHost>()!.Construct(element, definition))
            {
                elementData.State = CustomElementState.Failed;
                elementData.Definition = null;
                return;
            }

            elementData.State = CustomElementState.Custom;

            // While loading, the mark waits for ParsingFinished, so many upgrades during the parse
            // lead to one mark.
            if (_document.IsLoading)
            {
                _hasUpgradesOfParse = true;
            }
            else
            {
                _document.MarkMutated();
            }

            // Observed attributes present at upgrade are reported in the element's order with a
            // null old value, before connectedCallback.
            foreach (var attribute in element.AttributeList.ToArray())
            {
                if (definition.IsObserving(attribute.LocalName))
                {
                    Call(element, "attributeChangedCallback", attribute.LocalName, null, attribute.Value, attribute.NamespaceUri);
                }
            }

            // Disconnected elements get connectedCallback later, through NodeInserted.
            if (IsConnected(element))
            {
                Call(element, "connectedCallback");
            }
        }

        /// <summary>
        /// First tries the tag name as an autonomous element, which needs equal local names, so
        /// "my-p" defined with extends "p" does not match a "my-p" tag. Then the stored is value or
        /// the is attribute is tried, for example a "p" tag with is set to "my-p".
        /// </summary>
        private CustomElementDefinition? Lookup(Element element)
        {
            var name = element.LocalName;

            if (_definitions.TryGetValue(name, out var definition) && definition.LocalName == name)
            {
                return definition;
            }

            var isValue = GetIsValue(element) ?? element.GetAttribute(IsAttribute);

            if (isValue is not null &&
                _definitions.TryGetValue(isValue, out definition) &&
                definition.LocalName == name)
            {
                return definition;
            }

            return null;
        }

        /// <summary>
        /// Does nothing when the element has no definition or the definition has no such callback.
        /// It uses the host of the document whose registry holds the definition.
        /// </summary>
        private static void Call(Element element, String callbackName, params Object?[] arguments)
        {
            var definition = GetDefinition(element);
            var callback = definition?.GetCallback(callbackName);

            if (callback is not null)
            {
                var document = definition!.Registry._document;
                document.Context.GetService<ICustomElementHost>()?.Invoke(document, element, callback, arguments);
            }
        }

        /// <summary>
        /// Pre-order walk: the element, then the elements of its shadow root, then each child's
        /// subtree. Each child list is copied before the walk goes on.
        /// </summary>
        private static IEnumerable<Element> GetElements(Node root)
        {
            if (root is Element element)
            {
                yield return element;

                if (element.ShadowRoot is Node shadowRoot)
                {
                    foreach (var subElement in GetElements(shadowRoot))
                    {
                        yield return subElement;
                    }
                }
            }

            foreach (var node in root.ChildNodes.OfType<Node>().ToArray())
            {
                foreach (var childElement in GetElements(node))
                {
                    yield return childElement;
                }
            }
        }

        /// <summary>
        /// Climbs from shadow roots to their hosts, so a node inside shadow trees counts as
        /// connected only if the top host's tree ends at a document.
        /// </summary>
        internal static Boolean IsConnected(INode node)
        {
            var root = node.GetRoot();

            while (root is IShadowRoot shadowRoot && shadowRoot.Host is IElement host)
            {
                root = host.GetRoot();
            }

            return root is IDocument;
        }

        #endregion
    }
}
