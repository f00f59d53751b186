/*
 * Builds a catalog of DOM-exposed types from Roslyn symbols, keyed by the names their DomName
 * attributes declare. The constructor resolves a few well-known symbols and catalogues each
 * referenced assembly whose name starts with "AngleSharp", then the compiling assembly itself,
 * then the closed generic instantiations found in exposed signatures. It fills shared lookup
 * tables and the public Types, Namespaces, Enums, Holders and Classes lists. After construction,
 * Analyze computes a type's base, mixins and flattened remainder, and Simulate computes and caches
 * its declared member shape; GetOwnMembers combines both to drop members inherited unchanged.
 * Skipped, colliding and unresolved members are reported through the diagnostic callback.
 */
namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// The catalog of DOM surface area that a bindings generation run works over.
    /// Built once per compilation.
    /// </summary>
    sealed class DomModel
    {
        #region Accessors

        /// <summary>The accessor bits of a DomAccessor attribute.</summary>
        public const Int32 Getter = 1, Setter = 2, Adder = 8, Remover = 16, Method = 32;

        #endregion

        #region Fields

        /// <summary>
        /// Receives every diagnostic that Skip, Collide and Unresolved create.
        /// </summary>
        private readonly Action<Diagnostic> _report;
        /// <summary>
        /// Maps each catalogued interface or class definition, generic definitions included, to its
        /// DomType, for both own and referenced assemblies; CollectInstantiations looks up a
        /// constructed type's OriginalDefinition here.
        /// </summary>
        private readonly Dictionary<ISymbol, DomType> _definitions = new Dictionary<ISymbol, DomType>(SymbolEqualityComparer.Default);
        /// <summary>
        /// Maps exact symbols to DomTypes: non-generic catalogued types plus registered closed
        /// instantiations; Find reads only this table, so a generic definition is never found by
        /// Find.
        /// </summary>
        private readonly Dictionary<ITypeSymbol, DomType> _instances = new Dictionary<ITypeSymbol, DomType>(SymbolEqualityComparer.Default);
        /// <summary>
        /// Holds the DomType that claims each DOM name in the own assembly; a later own non-generic
        /// type under a claimed name becomes a variant instead of replacing it.
        /// </summary>
        private readonly Dictionary<String, DomType> _ownByName = new Dictionary<String, DomType>(StringComparer.Ordinal);
        /// <summary>
        /// Same role for referenced assemblies; it also lets Catalog keep a foreign name bound to
        /// the first assembly that supplied it.
        /// </summary>
        private readonly Dictionary<String, DomType> _foreignByName = new Dictionary<String, DomType>(StringComparer.Ordinal);
        /// <summary>
        /// DOM names of static types exposed as namespaces, gathered from referenced and own
        /// assemblies alike, for IsNamespace.
        /// </summary>
        private readonly HashSet<String> _namespaceNames = new HashSet<String>(StringComparer.Ordinal);
        /// <summary>
        /// Memoizes Simulate, so each DomType's shape is computed at most once per model.
        /// </summary>
        private readonly Dictionary<DomType, Simulation> _simulations = new Dictionary<DomType, Simulation>();
        /// <summary>
        /// Own non-generic definitions whose DOM name was already claimed; CollectInstantiations
        /// appends them to Types last.
        /// </summary>
        private readonly List<DomType> _variants = new List<DomType>();
        /// <summary>
        /// Members already reported by Collide; the set keeps repeated collisions of the same
        /// member silent.
        /// </summary>
        private readonly HashSet<ISymbol> _collided = new HashSet<ISymbol>(SymbolEqualityComparer.Default);
        private readonly CancellationToken _cancel;

        /// <summary>
        /// Enums whose constants ClassifyEnums files under a fixed owner name instead of the enum's
        /// own DOM name; constants of AngleSharp.Dom.NodeType, for example, are listed under
        /// "Node".
        /// </summary>
        private static readonly Dictionary<String, String> ConstantOwners = new Dictionary<String, String>(StringComparer.Ordinal)
        {
            { "AngleSharp.Dom.NodeType", "Node" },
            { "AngleSharp.Dom.DocumentPositions", "Node" },
            { "AngleSharp.Dom.DomError", "DOMException" },
        };

        #endregion

        #region Ctor

        /// <summary>
        /// Construction order matters: both Catalog passes must finish before
        /// CollectInstantiations, which reads the own lists, the variants and _definitions.
        /// </summary>
        public DomModel(Compilation compilation, Action<Diagnostic> report, CancellationToken cancel)
        {
            Compilation = compilation;
            _report = report;
            _cancel = cancel;

            // GetTypeByMetadataName yields null when the type cannot be resolved, so these
            // properties and everything that reads them must tolerate null.
            Window = compilation.GetTypeByMetadataName("AngleSharp.Dom.IWindow");
            Node = compilation.GetTypeByMetadataName("AngleSharp.Dom.INode");
            EventHandler = compilation.GetTypeByMetadataName("AngleSharp.Dom.DomEventHandler");
            Task = compilation.GetTypeByMetadataName("System.Threading.Tasks.Task");

            //Referenced assemblies first, so the hosting assembly's own
            //declarations are catalogued on top of them.
            foreach (var reference in compilation.SourceModule.ReferencedAssemblySymbols)
            {
                // An ordinal prefix test; only referenced assemblies whose simple name begins with
                // "AngleSharp" contribute foreign definitions.
                if (reference.Name.StartsWith("AngleSharp", StringComparison.Ordinal))
                {
                    // A foreign pass fills _foreignByName, _definitions, _instances and
                    // _namespaceNames, but never Types or the own lists.
                    Catalog(reference, own: false);
                }
            }

            // The own pass also applies the accessibility filter and fills Types, Namespaces,
            // Enums, Holders, Classes and _variants.
            Catalog(compilation.Assembly, own: true);
            // Adds the closed instantiations of catalogued generic definitions, then the variants,
            // to the end of Types.
            CollectInstantiations();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Used to resolve diagnostic locations, to test accessibility within the own assembly and
        /// to walk the own types in ClassifyEnums.
        /// </summary>
        public Compilation Compilation { get; }

        /// <summary>AngleSharp.Dom.IWindow, or null when the assembly is unresolvable.</summary>
        public INamedTypeSymbol? Window { get; }

        /// <summary>AngleSharp.Dom.INode.</summary>
        public INamedTypeSymbol? Node { get; }

        /// <summary>AngleSharp.Dom.DomEventHandler.</summary>
        public INamedTypeSymbol? EventHandler { get; }

        /// <summary>System.Threading.Tasks.Task.</summary>
        public INamedTypeSymbol? Task { get; }

        /// <summary>Every catalogued own type: mixins first, then the other types, instantiations and variants.</summary>
        public List<DomType> Types { get; } = new List<DomType>();

        /// <summary>Own exposed static classes.</summary>
        public List<INamedTypeSymbol> Namespaces { get; } = new List<INamedTypeSymbol>();

        /// <summary>Own exposed enum types.</summary>
        public List<INamedTypeSymbol> Enums { get; } = new List<INamedTypeSymbol>();

        /// <summary>Own exposed extension holders.</summary>
        public List<INamedTypeSymbol> Holders { get; } = new List<INamedTypeSymbol>();

        /// <summary>Own accessible classes.</summary>
        public List<INamedTypeSymbol> Classes { get; } = new List<INamedTypeSymbol>();

        #endregion

        #region Classification

        /// <summary>
        /// Reports a skipped member.
        /// </summary>
        public void Skip(ISymbol member, ISymbol owner, String reason) =>
            _report(Diagnostic.Create(Diagnostics.Skipped, GetLocation(member), member.Name, owner.Name, reason));

        /// <summary>Reports an emitted name that collides with another member, once per member.</summary>
        public void Collide(ISymbol member, String target)
        {
            // HashSet.Add returns false for a member already present, so only its first collision
            // is reported.
            if (_collided.Add(member))
            {
                _report(Diagnostic.Create(Diagnostics.Collision, GetLocation(member), member.Name, target));
            }
        }

        /// <summary>Reports a name that the hosting generator has nothing to bind.</summary>
        public void Unresolved(ISymbol source, String name) =>
            _report(Diagnostic.Create(Diagnostics.Unresolved, GetLocation(source), source.Name, name));

        private Location? GetLocation(ISymbol symbol)
        {
            // Metadata-only symbols and symbols in another compilation's trees have no location in
            // this compilation, so the diagnostic falls back to the compilation's own assembly location.
            var location = symbol.Locations.FirstOrDefault();
            return location != null && location.IsInSource && Compilation.ContainsSyntaxTree(location.SourceTree)
                ? location
                : Compilation.Assembly.Locations.FirstOrDefault();
        }

        /// <summary>
        /// All attribute uses of the given type that the symbol carries.
        /// </summary>
        public static IEnumerable<AttributeData> GetAttributes(ISymbol symbol, String name) =>
            symbol.GetAttributes().Where(m => m.AttributeClass?.ToDisplayString() == name);

        /// <summary>True when the symbol carries an attribute of the given type.</summary>
        public static Boolean Has(ISymbol symbol, String name) =>
            GetAttributes(symbol, name).Any();

        /// <summary>
        /// The names under which a DOM member is exposed. An empty list means
        /// the member is not exposed at all.
        /// </summary>
        public static List<String> GetDomNames(ISymbol symbol)
        {
            // Keeps attribute order and drops repeats, so two DomName attributes with the same
            // argument give one entry.
            var names = new List<String>();

            foreach (var attribute in GetAttributes(symbol, "AngleSharp.Attributes.DomNameAttribute"))
            {
                // An attribute with no arguments or a non-string first argument contributes
                // nothing.
                if (attribute.ConstructorArguments.Length > 0 &&
                    attribute.ConstructorArguments[0].Value is String name &&
                    !names.Contains(name))
                {
                    names.Add(name);
                }
            }

            // An empty list tells callers such as Catalog and Simulate that the symbol is not
            // exposed.
            return names;
        }

        /// <summary>The first string constructor argument of the given attribute.</summary>
        public static String? GetString(ISymbol symbol, String attribute) =>
            GetAttributes(symbol, attribute)
                .Select(m => m.ConstructorArguments.Length > 0 ? m.ConstructorArguments[0].Value as String : null)
                .FirstOrDefault(m => m != null);

        /// <summary>The accessor bitmask of a DomAccessor attribute, or negative when absent.</summary>
        public static Int32 GetAccessor(ISymbol symbol)
        {
            // Only the first DomAccessor attribute is read; any further ones are ignored.
            var attribute = GetAttributes(symbol, "AngleSharp.Attributes.DomAccessorAttribute").FirstOrDefault();

            // Absent attribute, no argument or a null argument all yield -1, which every caller
            // treats as "no accessor".
            if (attribute == null || attribute.ConstructorArguments.Length <= 0 || attribute.ConstructorArguments[0].Value == null)
            {
                return -1;
            }

            // The enum argument arrives as its underlying integer, so combined flags survive:
            // Getter | Setter gives 3.
            return Convert.ToInt32(attribute.ConstructorArguments[0].Value);
        }

        /// <summary>True when the member is marked obsolete as an error.</summary>
        public static Boolean IsObsoleteError(ISymbol symbol) =>
            GetAttributes(symbol, "System.ObsoleteAttribute").Any(m =>
                m.ConstructorArguments.Length > 1 &&
                m.ConstructorArguments[1].Value is Boolean isError &&
                isError);

        /// <summary>
        /// Runs in two passes: the first sorts every type in the assembly into holders, classes,
        /// enums, namespaces or instantiable candidates; the second turns candidates into DomTypes
        /// and registers them in the lookup tables.
        /// </summary>
        private void Catalog(IAssemblySymbol assembly, Boolean own)
        {
            //Classification.
            var instantiable = new List<INamedTypeSymbol>();

            // The walk reaches types in every namespace and nested types at any depth.
            foreach (var type in GetAllTypes(assembly.GlobalNamespace))
            {
                // Checked once per type, so a long catalogue can be abandoned between types.
                _cancel.ThrowIfCancellationRequested();

                // Own types the own assembly cannot access are dropped entirely; foreign types
                // skip this filter.
                if (own && IsAccessible(type) == false)
                {
                    continue;
                }

                var names = GetDomNames(type);

                // A static exposed type becomes a holder when it has no DOM name or is
                // NoInterfaceObject. There is no continue here, so a named holder still falls
                // through, and the NoInterfaceObject check at the static branch keeps it out of
                // the namespaces.
                if (own && type.IsStatic && Has(type, "AngleSharp.Attributes.DomExposedAttribute"))
                {
                    if (names.Count == 0 || Has(type, "AngleSharp.Attributes.DomNoInterfaceObjectAttribute"))
                    {
                        Holders.Add(type);
                    }
                }

                // Every accessible own non-static class is listed, whether or not it carries a DOM
                // name.
                if (own && type.TypeKind == TypeKind.Class && !type.IsStatic)
                {
                    Classes.Add(type);
                }

                // Literal enums need no DOM name; ClassifyEnums repeats this same test to separate
                // them again.
                if (own && type.TypeKind == TypeKind.Enum && names.Count == 0 &&
                    (Has(type, "AngleSharp.Attributes.DomLiteralsAttribute") ||
                     String.Equals(type.ToDisplayString(), "AngleSharp.Dom.DocumentReadyState", StringComparison.Ordinal)))
                {
                    //Literal-only enums carry no DOM name of their own.
                    Enums.Add(type);
                    // A literal enum is finished here and never reaches the named-type branches.
                    continue;
                }

                if (names.Count == 0)
                {
                    // Past this point every type has at least one DOM name.
                    continue;
                }

                // Named enums are listed only for the own assembly; foreign enums are dropped.
                if (type.TypeKind == TypeKind.Enum)
                {
                    if (own)
                    {
                        Enums.Add(type);
                    }
                }
                else if (type.IsStatic)
                {
                    if (Has(type, "AngleSharp.Attributes.DomNoInterfaceObjectAttribute") == false)
                    {
                        // Only the first DOM name is recorded, and it is recorded for foreign
                        // assemblies too, so IsNamespace also recognizes referenced namespaces.
                        _namespaceNames.Add(names[0]);

                        if (own)
                        {
                            Namespaces.Add(type);
                        }
                    }
                }
                else if (type.TypeKind == TypeKind.Interface || type.TypeKind == TypeKind.Class)
                {
                    // Only named interfaces and classes are candidates; named structs and
                    // delegates are dropped.
                    instantiable.Add(type);
                }
            }

            //A NoInterfaceObject interface that another catalogued type
            //implements is a mixin.
            var implementedInterfaces = new HashSet<ISymbol>(instantiable
                .SelectMany(m => m.AllInterfaces)
                .Select(m => m.OriginalDefinition), SymbolEqualityComparer.Default);

            // Own and foreign names live in separate tables, so an own type may reuse a foreign
            // DOM name without becoming a variant.
            var table = own ? _ownByName : _foreignByName;
            var variantDefinitions = new List<DomType>();
            var mixinDefinitions = new List<DomType>();
            var otherDefinitions = new List<DomType>();

            // OrderBy is stable and puts interfaces first, so an interface claims a DOM name
            // before a class that shares it; an interface and a class both named "Element" leave
            // the interface in the table and make the class a variant.
            foreach (var type in instantiable.OrderBy(m => m.TypeKind == TypeKind.Interface ? 0 : 1))
            {
                var names = GetDomNames(type);
                var noInterfaceObject = Has(type, "AngleSharp.Attributes.DomNoInterfaceObjectAttribute");
                // A mixin must be an interface, carry NoInterfaceObject and be implemented by some
                // candidate of the same assembly; an unimplemented NoInterfaceObject interface
                // stays an ordinary type.
                var isMixin = type.TypeKind == TypeKind.Interface && noInterfaceObject && implementedInterfaces.Contains(type);
                // Collects the string first arguments of every DomExposed attribute; the
                // null-forgiving use below relies on the Where dropping nulls.
                var exposed = GetAttributes(type, "AngleSharp.Attributes.DomExposedAttribute")
                    .Select(m => m.ConstructorArguments.Length > 0 ? m.ConstructorArguments[0].Value as String : null)
                    .Where(m => m != null)
                    .ToList();
                var definition = new DomType(type, names, isMixin, noInterfaceObject, own, exposed!);

                // A foreign type whose name was first taken by a different referenced assembly is
                // discarded before it reaches any table, so Find and FindByName see only the first
                // supplier.
                if (own == false && _foreignByName.TryGetValue(definition.Name, out var first) &&
                    SymbolEqualityComparer.Default.Equals(first.Symbol.ContainingAssembly, assembly) == false)
                {
                    continue;
                }

                // Recorded even for generic definitions and for types that become variants below.
                _definitions[type] = definition;

                // A taken name makes a variant unless both the existing entry and the new type are
                // own generic definitions; in that case the else branch lets the later generic
                // definition replace the table entry.
                if (table.TryGetValue(definition.Name, out var existing) &&
                    (own == false || existing.IsGenericDefinition == false || definition.IsGenericDefinition == false))
                {
                    //A further declaration under a taken name becomes a variant.
                    if (type.IsGenericType == false)
                    {
                        // Only non-generic types become variants; a generic type under a taken
                        // name stays only in _definitions.
                        definition.IsVariant = true;
                        variantDefinitions.Add(definition);
                    }
                }
                else
                {
                    // First claim of the name; FindByName will resolve it here.
                    table[definition.Name] = definition;

                    // Generic types never join Types directly; their closed forms are added by
                    // CollectInstantiations.
                    if (type.IsGenericType == false)
                    {
                        (isMixin ? mixinDefinitions : otherDefinitions).Add(definition);
                    }
                }

                // Generic definitions stay out of _instances, which is why Find never returns
                // them.
                if (type.IsGenericType == false)
                {
                    _instances[type] = definition;
                }
            }

            // Foreign DomTypes are reachable only through the lookup tables, never through Types.
            if (own)
            {
                Types.AddRange(mixinDefinitions);
                Types.AddRange(otherDefinitions);
                _variants.AddRange(variantDefinitions);
            }
        }

        #endregion

        #region Instantiation

        /// <summary>
        /// A depth-first walk: nested namespaces are recursed into, and each type is yielded before
        /// its nested types.
        /// </summary>
        private static IEnumerable<INamedTypeSymbol> GetAllTypes(INamespaceSymbol ns)
        {
            foreach (var member in ns.GetMembers())
            {
                if (member is INamespaceSymbol nested)
                {
                    foreach (var type in GetAllTypes(nested))
                    {
                        yield return type;
                    }
                }
                else if (member is INamedTypeSymbol type)
                {
                    yield return type;

                    foreach (var nestedType in GetNested(type))
                    {
                        yield return nestedType;
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order recursion, so a nested type always follows its container and precedes its own
        /// nested types.
        /// </summary>
        private static IEnumerable<INamedTypeSymbol> GetNested(INamedTypeSymbol type)
        {
            foreach (var nested in type.GetTypeMembers())
            {
                yield return nested;

                foreach (var deeper in GetNested(nested))
                {
                    yield return deeper;
                }
            }
        }

        /// <summary>
        /// Walks every signature the host exposes, plus the interface tree of
        /// every catalogued type, and registers the closed instantiations of
        /// catalogued generic definitions.
        /// </summary>
        private void CollectInstantiations()
        {
            // Constructed types that qualify, in discovery order; they are sorted per definition
            // further down.
            var found = new List<INamedTypeSymbol>();
            // Guards against walking the same constructed type twice, which also ends recursion
            // when a type argument refers back to a type already walked.
            var seen = new HashSet<ITypeSymbol>(SymbolEqualityComparer.Default);

            void Track(ITypeSymbol type)
            {
                // Arrays are unwrapped, so IList<INode>[] tracks IList<INode>.
                if (type is IArrayTypeSymbol array)
                {
                    Track(array.ElementType);
                    return;
                }

                // Non-generic named types are ignored, so only generic types have their arguments
                // inspected.
                if (type is INamedTypeSymbol named && named.IsGenericType && seen.Add(named))
                {
                    foreach (var argument in named.TypeArguments)
                    {
                        // Arguments are walked before the type itself, so nested instantiations
                        // inside an argument are also found.
                        Track(argument);
                    }

                    // Qualifies only when bound, with no top-level type-parameter arguments, and
                    // its original definition is a catalogued generic definition; foreign
                    // definitions count too, since _definitions holds both.
                    if (named.IsUnboundGenericType == false &&
                        named.TypeArguments.All(m => m.TypeKind != TypeKind.TypeParameter) &&
                        _definitions.TryGetValue(named.OriginalDefinition, out var definition) &&
                        definition.IsGenericDefinition)
                    {
                        found.Add(named);
                    }
                }
            }

            // Roots are the own types, variants, holders, namespaces and classes; at this point
            // Types still holds only the mixins and other definitions from the own pass.
            foreach (var type in Types.Select(m => m.Symbol)
                .Concat(_variants.Select(m => m.Symbol))
                .Concat(Holders).Concat(Namespaces).Concat(Classes))
            {
                foreach (var interfaceType in type.AllInterfaces)
                {
                    Track(interfaceType);
                }

                foreach (var member in type.GetMembers())
                {
                    // Only method returns and parameters and property types are walked; fields and
                    // events are not.
                    switch (member)
                    {
                        case IMethodSymbol method:
                            Track(method.ReturnType);
                            foreach (var parameter in method.Parameters) Track(parameter.Type);
                            break;
                        case IPropertySymbol property:
                            Track(property.Type);
                            break;
                    }
                }
            }

            foreach (var group in found.GroupBy(m => m.OriginalDefinition, SymbolEqualityComparer.Default))
            {
                // Cannot miss, since every entry in found passed the _definitions lookup above.
                var definition = _definitions[group.Key!];

                //A canonical order keeps the generated text stable.
                foreach (var constructed in group
                    .OrderBy(m => IsConstraintForm(m) ? 0 : 1)
                    .ThenBy(m => m.ToDisplayString(), StringComparer.Ordinal)
                    .ToList())
                {
                    // An instantiation copies names, NoInterfaceObject and Exposed from its
                    // definition, is never a mixin, and is marked own even when the definition
                    // came from a referenced assembly.
                    var instantiation = new DomType(constructed, definition.Names, false, definition.NoInterfaceObject, true, definition.Exposed);
                    // Lets Find resolve the exact constructed symbol, which Analyze and
                    // Canonicalize rely on.
                    _instances[constructed] = instantiation;
                    Types.Add(instantiation);
                }
            }

            // Variants go last, after every instantiation.
            Types.AddRange(_variants);
        }

        /// <summary>
        /// A constructed instantiation in its own constraint form: each
        /// type argument is the single constraint of its definition's type parameter.
        /// </summary>
        private static Boolean IsConstraintForm(INamedTypeSymbol type)
        {
            // For Foo<T> where T : INode, Foo<INode> is in constraint form and sorts before every
            // other Foo<...> instantiation; Foo<IElement> is not.
            var definition = type.OriginalDefinition;

            for (var i = 0; i < definition.TypeParameters.Length; i++)
            {
                // A type parameter with no constraint or with several constraints disqualifies the
                // instantiation.
                var constraints = definition.TypeParameters[i].ConstraintTypes;

                if (constraints.Length != 1 || SymbolEqualityComparer.Default.Equals(constraints[0], type.TypeArguments[i]) == false)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Queries

        /// <summary>The catalogued type for an exact (possibly constructed) symbol.</summary>
        public DomType? Find(ITypeSymbol? type) =>
            type != null && _instances.TryGetValue(type, out var result) ? result : null;

        /// <summary>
        /// The catalogued type behind a DOM name. A generic definition is
        /// not resolvable by name.
        /// </summary>
        public DomType? FindByName(String name)
        {
            // Own definitions win; an own generic definition does not block a foreign definition
            // of the same name from being returned.
            if (_ownByName.TryGetValue(name, out var type) && type.IsGenericDefinition == false)
            {
                return type;
            }

            if (_foreignByName.TryGetValue(name, out var foreign) && foreign.IsGenericDefinition == false)
            {
                return foreign;
            }

            // Null both for an unknown name and for a name bound only to generic definitions.
            return null;
        }

        /// <summary>True when the name is the DOM name of an exposed namespace.</summary>
        public Boolean IsNamespace(String name) => _namespaceNames.Contains(name);

        /// <summary>
        /// True when the generated space may reference the member. Explicit
        /// interface implementations probe accessibility from their interface.
        /// An init-only setter is never callable from the generated lambdas.
        /// </summary>
        public Boolean IsAccessible(ISymbol symbol) =>
            !(symbol is IMethodSymbol { IsInitOnly: true })
            && Compilation.IsSymbolAccessibleWithin(Implemented(symbol), Compilation.Assembly, null);

        /// <summary>The interface member an explicit implementation stands for.</summary>
        public static ISymbol Implemented(ISymbol member)
        {
            // Only the first explicit implementation is used when several exist.
            if (member is IMethodSymbol method && method.ExplicitInterfaceImplementations.Length > 0)
            {
                return method.ExplicitInterfaceImplementations[0];
            }

            if (member is IPropertySymbol property && property.ExplicitInterfaceImplementations.Length > 0)
            {
                return property.ExplicitInterfaceImplementations[0];
            }

            if (member is IEventSymbol evt && evt.ExplicitInterfaceImplementations.Length > 0)
            {
                return evt.ExplicitInterfaceImplementations[0];
            }

            // Members that implement nothing explicitly stand for themselves.
            return member;
        }

        /// <summary>All interfaces and base classes of a type, the type included.</summary>
        public static List<INamedTypeSymbol> GetTree(INamedTypeSymbol type)
        {
            // Order is all interfaces, then the type, then its base classes from nearest to
            // farthest; for an interface the base loop adds nothing.
            var result = new List<INamedTypeSymbol>(type.AllInterfaces) { type };

            for (var current = type.BaseType; current != null; current = current.BaseType)
            {
                result.Add(current);
            }

            return result;
        }

        #endregion

        #region Simulation

        /// <summary>
        /// Fills the layout fields that need the full interface tree first: the
        /// base, the mixins the base does not cover, and the flattened remainder
        /// of the tree.
        /// </summary>
        public void Analyze(DomType type)
        {
            // A non-null Flatten marks a finished analysis, so repeated calls from GetOwnMembers
            // are cheap.
            if (type.Flatten != null)
            {
                return;
            }

            var symbol = type.Symbol;
            var tree = GetTree(symbol);
            // Only ancestors Find resolves count: non-generic catalogued types and registered
            // instantiations.
            var ancestors = tree.Where(m => SymbolEqualityComparer.Default.Equals(m, symbol) == false)
                .Select(Find).Where(m => m != null).Select(m => m!).ToList();

            // A mixin gets neither a base nor mixins of its own, so its Flatten ends up being its
            // whole tree.
            if (type.IsMixin == false)
            {
                //The nearest catalogued base class that is no mixin becomes
                //the base.
                if (symbol.TypeKind == TypeKind.Class)
                {
                    // Stops at the first catalogued non-mixin base class; the loop condition ends
                    // the walk once Base is set.
                    for (var current = symbol.BaseType; current != null && type.Base == null; current = current.BaseType)
                    {
                        var found = Find(current);

                        if (found != null && found.IsMixin == false)
                        {
                            type.Base = found;
                        }
                    }
                }

                // Interfaces, and classes without a catalogued base class, fall back to the
                // interface tree.
                if (type.Base == null)
                {
                    // With candidates INode, IElement : INode and IHtmlElement : IElement, only
                    // IHtmlElement is no other candidate's ancestor, so it is the single leaf.
                    var bases = ancestors.Where(m => m.IsMixin == false && m.Symbol.TypeKind == TypeKind.Interface).ToList();

                    //The base is the most derived catalogued interface that no
                    //other candidate derives from; deriving is checked through
                    //the full tree.
                    var leaves = bases.Where(b => bases.Any(o => o != b &&
                        o.Symbol.AllInterfaces.Contains(b.Symbol, SymbolEqualityComparer.Default)) == false).ToList();

                    //A directly implemented catalogued interface wins over an
                    //inherited one.
                    type.Base = leaves.FirstOrDefault(m => symbol.Interfaces.Contains(m.Symbol, SymbolEqualityComparer.Default))
                        ?? leaves.FirstOrDefault();
                }
            }

            //Mixins in the tree that the base does not already cover are
            //included by the type itself.
            var cover = new HashSet<ITypeSymbol>(SymbolEqualityComparer.Default);

            // Everything the base's tree contains is already supplied by the base and is not
            // repeated here.
            if (type.Base != null)
            {
                cover.Add(type.Base.Symbol);

                foreach (var covered in GetTree(type.Base.Symbol))
                {
                    cover.Add(covered);
                }
            }

            if (type.IsMixin == false)
            {
                // Any catalogued mixin ancestor outside the base's tree becomes a mixin of this
                // type; Distinct removes repeats.
                foreach (var gap in ancestors.Where(m => m.IsMixin && cover.Contains(m.Symbol) == false).Distinct())
                {
                    type.Mixins.Add(gap);
                }

                // Mixins and their interfaces join the cover too, so they are excluded from
                // Flatten.
                foreach (var mixin in type.Mixins)
                {
                    cover.Add(mixin.Symbol);

                    foreach (var interfaceType in mixin.Symbol.AllInterfaces)
                    {
                        cover.Add(interfaceType);
                    }
                }
            }

            //The structural flatten: every type in the tree that neither the
            //base nor a mixin covers.
            type.Flatten = new HashSet<ITypeSymbol>(tree.Where(m => cover.Contains(m) == false), SymbolEqualityComparer.Default);
        }

        /// <summary>The declared shape of a cataloged type.</summary>
        public Simulation Simulate(DomType type)
        {
            // Returns the memoized shape; Simulate(type) called again yields the same Simulation
            // instance.
            if (_simulations.TryGetValue(type, out var cached))
            {
                return cached;
            }

            var simulation = new Simulation();
            // The tree order (interfaces, type, base classes) decides which owner SetMethod sees
            // first for a method name, and later owners overwrite indexers set by earlier ones.
            var tree = GetTree(type.Symbol);

            foreach (var owner in tree)
            {
                // GetMembers lists only members each owner declares itself; inherited members come
                // in through that owner's own turn in the tree.
                var members = owner.GetMembers();

                foreach (var property in members.OfType<IPropertySymbol>())
                {
                    if (property.IsStatic == false)
                    {
                        var names = GetDomNames(property);
                        var accessor = GetAccessor(property);

                        // Skips unnamed properties unless a getter or setter bit is set; an absent
                        // accessor gives -1 and is skipped when the name list is empty too.
                        if (names.Count == 0 && (accessor <= 0 || (accessor & (Getter | Setter)) == 0))
                        {
                            continue;
                        }

                        // Only the exact Method value goes this way; a combined value such as
                        // Method | Getter (33) falls through to the branches below.
                        if (accessor == Method)
                        {
                            foreach (var name in names)
                            {
                                SetMethod(simulation, name, new Callable(CallableKind.PropertyGetter, property, owner, false));
                            }

                            continue;
                        }

                        // Indexer candidates are properties with a getter or setter bit or the DOM
                        // name "item"; SetIndexer keeps only single-parameter int or string
                        // indexers.
                        if ((accessor > 0 && (accessor & (Getter | Setter)) != 0) || names.Contains("item"))
                        {
                            SetIndexer(simulation, property, owner);
                        }

                        // A parameterized property with a getter is exposed as a method under each
                        // of its names.
                        if (property.Parameters.Length > 0)
                        {
                            if (property.GetMethod != null)
                            {
                                foreach (var name in names)
                                {
                                    SetMethod(simulation, name, new Callable(CallableKind.IndexerGetter, property, owner, false));
                                }
                            }
                        }
                        else
                        {
                            foreach (var name in names)
                            {
                                // Plain properties carry their PutForwards target and SameObject
                                // flag into the Member.
                                simulation.Define(name, new Member(MemberKind.Property, owner)
                                {
                                    Property = property,
                                    ForwardTo = GetString(property, "AngleSharp.Attributes.DomPutForwardsAttribute"),
                                    SameObject = Has(property, "AngleSharp.Attributes.DomSameObjectAttribute"),
                                });
                            }
                        }
                    }
                }

                foreach (var method in members.OfType<IMethodSymbol>())
                {
                    // Constructors, accessors and operators are excluded; only ordinary methods
                    // and explicit interface implementations become callables.
                    if (method.IsStatic == false && (method.MethodKind == MethodKind.Ordinary || method.MethodKind == MethodKind.ExplicitInterfaceImplementation))
                    {
                        foreach (var name in GetDomNames(method))
                        {
                            SetMethod(simulation, name, new Callable(CallableKind.Method, method, owner, false));
                        }
                    }
                }

                foreach (var evt in members.OfType<IEventSymbol>())
                {
                    foreach (var name in GetDomNames(evt))
                    {
                        // Every named event becomes an Event member under each of its names.
                        simulation.Define(name, new Member(MemberKind.Event, owner) { Event = evt });
                    }
                }

                // Once an owner completes the pair, later owners are not searched; the indexer and
                // length may come from different owners, each keeping the first one found.
                if (!simulation.Collection.HasValue)
                {
                    simulation.CollectionIndexer ??= members.OfType<IPropertySymbol>().FirstOrDefault(IsCollectionIndexer);
                    simulation.CollectionLength ??= members.OfType<IPropertySymbol>().FirstOrDefault(IsLength);

                    if (simulation.CollectionIndexer != null && simulation.CollectionLength != null)
                    {
                        simulation.Collection = true;
                    }
                }
            }

            // Extension overloads join existing methods first, then extensions fill names still
            // free, and the stringifier is added last only when toString is not already taken.
            SetAddedOverloads(simulation, tree);
            SetExtensionMembers(simulation, type);
            SetStringifier(simulation, type);

            _simulations[type] = simulation;

            return simulation;
        }

        /// <summary>
        /// Needs one int parameter and a getter, plus a getter or setter accessor bit or the DOM
        /// name "item".
        /// </summary>
        private static Boolean IsCollectionIndexer(IPropertySymbol property) =>
            property.Parameters.Length == 1 &&
            property.Parameters[0].Type.SpecialType == SpecialType.System_Int32 &&
            property.GetMethod != null &&
            (GetAccessor(property) is var accessor && accessor > 0 && (accessor & (Getter | Setter)) != 0 ||
             GetDomNames(property).Contains("item"));

        /// <summary>
        /// Needs an instance, non-indexed int property with a getter named "length".
        /// </summary>
        private static Boolean IsLength(IPropertySymbol property) =>
            property.Parameters.Length == 0 && property.IsStatic == false &&
            property.Type.SpecialType == SpecialType.System_Int32 &&
            property.GetMethod != null && GetDomNames(property).Contains("length");

        /// <summary>
        /// Records a numeric indexer or the named getter and setter of a type.
        /// </summary>
        private static void SetIndexer(Simulation sim, IPropertySymbol property, INamedTypeSymbol owner)
        {
            // Indexers with zero or several parameters are ignored here.
            if (property.Parameters.Length == 1)
            {
                switch (property.Parameters[0].Type.SpecialType)
                {
                    // An int indexer counts only with a getter; a setter-only int indexer is not
                    // recorded.
                    case SpecialType.System_Int32 when property.GetMethod != null:
                        sim.NumericIndexer = property;
                        break;
                    case SpecialType.System_String:
                        // Getter and setter are recorded independently, so a string indexer with
                        // both fills both slots.
                        if (property.GetMethod != null)
                        {
                            sim.NamedGetter = property;
                        }

                        if (property.SetMethod != null)
                        {
                            sim.NamedSetter = property;
                        }

                        break;
                }
            }
        }

        private void SetMethod(Simulation sim, String name, Callable callable)
        {
            // A second method under a taken name is merged only when it comes from the same owner
            // and the existing entry is a method; otherwise it is dropped, so a property or event
            // name keeps precedence, which is reported as a collision.
            if (sim.IsDeclared(name) == false)
            {
                var member = new Member(MemberKind.Method, callable.Owner);
                member.Overloads.Add(callable);
                sim.Define(name, member);
            }
            else if (sim.Members[name].Kind != MemberKind.Method)
            {
                // The call does not mark the member as declared, and Collide reports each symbol
                // only once across every simulation that meets it.
                Collide(callable.Symbol, name);
            }
            else if (SymbolEqualityComparer.Default.Equals(sim.Members[name].Owner, callable.Owner))
            {
                // A same-owner method with the same name is added as one more overload, in
                // encounter order.
                sim.Members[name].Overloads.Add(callable);
            }
        }

        /// <summary>
        /// Appends the extension overloads of holders exposed on the type's
        /// tree to the methods the type already declares.
        /// </summary>
        private void SetAddedOverloads(Simulation sim, List<INamedTypeSymbol> tree)
        {
            // Every DOM name of every type in the tree counts, not just the type's own name.
            var names = new HashSet<String>(tree.SelectMany(GetDomNames), StringComparer.Ordinal);

            foreach (var holder in Holders)
            {
                //Only holders exposed on one of the tree's DOM names apply.
                if (GetAttributes(holder, "AngleSharp.Attributes.DomExposedAttribute").Any(m =>
                        m.ConstructorArguments.Length > 0 && m.ConstructorArguments[0].Value is String container && names.Contains(container)) == false)
                {
                    continue;
                }

                // Only names the type already declares as methods are extended; new names are left
                // to SetExtensionMembers.
                foreach (var pair in GetExtensions(holder))
                {
                    if (pair.Value.Overloads.Count > 0 && sim.Members.TryGetValue(pair.Key, out var owned) && owned.Kind == MemberKind.Method)
                    {
                        foreach (var overload in pair.Value.Overloads)
                        {
                            // An overload already present by symbol is not added twice.
                            if (owned.Overloads.Any(m => SymbolEqualityComparer.Default.Equals(m.Symbol, overload)) == false)
                            {
                                owned.Overloads.Add(new Callable(CallableKind.Method, overload, holder, true));
                                // Marks the member as carrying at least one extension overload.
                                owned.Extended = true;
                            }
                        }
                    }
                }
            }
        }

        private void SetExtensionMembers(Simulation sim, DomType type)
        {
            // Only holders exposed on the type's own name apply here, unlike SetAddedOverloads,
            // which matches any name in the tree.
            foreach (var holder in GetHoldersOf(type.Name))
            {
                foreach (var pair in GetExtensions(holder))
                {
                    var name = pair.Key;
                    var entry = pair.Value;

                    // Declared members, including those extended by SetAddedOverloads, keep
                    // precedence over extension members.
                    if (sim.IsDeclared(name))
                    {
                        continue;
                    }

                    //Event extensions first: both bits present.
                    if (entry.Adder != null && entry.Remover != null)
                    {
                        sim.Define(name, new Member(MemberKind.ExtensionEvent, holder)
                        {
                            Adder = entry.Adder,
                            Remover = entry.Remover,
                            FromExtension = true,
                        });
                        continue;
                    }

                    // Either accessor alone suffices for an extension property.
                    if (entry.Getter != null || entry.Setter != null)
                    {
                        sim.Define(name, new Member(MemberKind.ExtensionProperty, holder)
                        {
                            Getter = entry.Getter,
                            Setter = entry.Setter,
                            ForwardTo = entry.Forward,
                            FromExtension = true,
                        });
                        continue;
                    }

                    if (entry.Overloads.Count > 0)
                    {
                        var member = new Member(MemberKind.Method, holder) { FromExtension = true };

                        foreach (var overload in entry.Overloads)
                        {
                            member.Overloads.Add(new Callable(CallableKind.Method, overload, holder, true));
                        }

                        // Reached only by entries holding plain methods, none of them acting as
                        // accessors.
                        sim.Define(name, member);
                    }
                }
            }
        }

        /// <summary>The holders that expose a container under the given DOM name.</summary>
        public IEnumerable<INamedTypeSymbol> GetHoldersOf(String name) =>
            Holders.Where(holder => GetAttributes(holder, "AngleSharp.Attributes.DomExposedAttribute")
                .Any(m => m.ConstructorArguments.Length > 0 && m.ConstructorArguments[0].Value as String == name));

        /// <summary>
        /// Extension methods grouped by DOM name, with accessors attached to
        /// their roles and all other methods collected as overloads.
        /// </summary>
        public static Dictionary<String, ExtensionEntry> GetExtensions(INamedTypeSymbol holder)
        {
            // Keyed by DOM name with ordinal comparison; a method with several DOM names fills an
            // entry for each.
            var records = new Dictionary<String, ExtensionEntry>(StringComparer.Ordinal);

            foreach (var method in holder.GetMembers().OfType<IMethodSymbol>())
            {
                // Ordinary static helpers in the holder are ignored.
                if (method.IsExtensionMethod == false)
                {
                    continue;
                }

                var accessor = GetAccessor(method);
                var forward = GetString(method, "AngleSharp.Attributes.DomPutForwardsAttribute");

                foreach (var domName in GetDomNames(method))
                {
                    if (records.TryGetValue(domName, out var entry) == false)
                    {
                        // Forward is taken only from the method that first creates the entry;
                        // later methods under the same name leave it unchanged.
                        entry = new ExtensionEntry { Forward = forward };
                        records.Add(domName, entry);
                    }

                    // Roles match exact values only: a combined value like Getter | Setter (3),
                    // Method, or -1 goes to overloads, and a second method in the same role
                    // overwrites the first.
                    switch (accessor)
                    {
                        case Setter:
                            entry.Setter = method;
                            break;
                        case Getter:
                            entry.Getter = method;
                            break;
                        case Remover:
                            entry.Remover = method;
                            break;
                        case Adder:
                            entry.Adder = method;
                            break;
                        default:
                            entry.Overloads.Add(method);
                            break;
                    }
                }
            }

            return records;
        }

        private void SetStringifier(Simulation sim, DomType type)
        {
            // An explicit toString member, declared or from extensions, suppresses the
            // stringifier.
            if (sim.Members.ContainsKey("toString"))
            {
                return;
            }

            //A class witnesses its own ToString override; an own interface
            //borrows one from a concrete own class that canonicalizes to it.
            var witness = type.Symbol.TypeKind == TypeKind.Class ? type.Symbol : null;

            // For an own interface, the witness is the first non-abstract own class whose most
            // derived catalogued type is this interface and that overrides ToString.
            witness ??= type.IsOwn ? Classes.FirstOrDefault(m => m.IsAbstract == false && SymbolEqualityComparer.Default.Equals(Canonicalize(m)?.Symbol, type.Symbol) && OverridesToString(m)) : null;

            // The override check is repeated so that a class type without an override gets no
            // stringifier.
            if (witness != null && OverridesToString(witness))
            {
                // The stringifier is owned by the type itself.
                sim.Define("toString", new Member(MemberKind.Stringifier, type.Symbol));
            }
        }

        private static Boolean OverridesToString(INamedTypeSymbol type)
        {
            // A parameterless override anywhere in the class chain below Object counts, so an
            // inherited override qualifies a derived class.
            for (var current = type; current != null && current.SpecialType != SpecialType.System_Object; current = current.BaseType)
            {
                if (current.GetMembers("ToString").OfType<IMethodSymbol>().Any(m => m.Parameters.Length == 0 && m.IsOverride))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The most derived cataloged type a constructed type inherits from
        /// (the type itself counts).
        /// </summary>
        public DomType? Canonicalize(INamedTypeSymbol type)
        {
            // Stays null when no non-mixin type in the tree is catalogued.
            DomType? result = null;

            foreach (var candidate in GetTree(type).Select(Find))
            {
                if (candidate != null && candidate.IsMixin == false)
                {
                    //Only a strictly more derived candidate replaces the current one.
                    if (result == null || (IsAssignable(candidate.Symbol, result.Symbol) && SymbolEqualityComparer.Default.Equals(result.Symbol, candidate.Symbol) == false))
                    {
                        result = candidate;
                    }
                }
            }

            return result;
        }

        /// <summary>True when the first cataloged type inherits from the second.</summary>
        public static Boolean IsAssignable(ITypeSymbol from, ITypeSymbol to) =>
            SymbolEqualityComparer.Default.Equals(from, to) || (from is INamedTypeSymbol named && GetTree(named).Contains(to, SymbolEqualityComparer.Default));

        /// <summary>
        /// The members of a type that neither a mixin nor the base already
        /// provides in the same form, in declaration order.
        /// </summary>
        public List<KeyValuePair<String, Member>> GetOwnMembers(DomType type)
        {
            // Must run before the simulations below are read, since Base and Mixins are set here.
            Analyze(type);

            var simulation = Simulate(type);
            var baseSimulation = type.Base != null ? Simulate(type.Base) : null;
            var mixins = type.Mixins.Select(Simulate).ToList();
            var result = new List<KeyValuePair<String, Member>>();

            // Walks names in the simulation's recorded order, so the output keeps that order.
            foreach (var name in simulation.Order)
            {
                // A member named "constructor" is never listed as an own member.
                if (String.Equals(name, "constructor", StringComparison.Ordinal))
                {
                    continue;
                }

                var member = simulation.Members[name];
                Member? inherited = null;

                // Mixins are consulted in their Mixins order, and the first one defining the name
                // is the one compared.
                foreach (var mixin in mixins)
                {
                    if (mixin.Members.TryGetValue(name, out var found))
                    {
                        inherited = found;
                        break;
                    }
                }

                // The base is consulted only when no mixin defines the name.
                if (inherited == null && baseSimulation != null)
                {
                    baseSimulation.Members.TryGetValue(name, out inherited);
                }

                // A member the base or a mixin already has in the same form is dropped; a new name
                // or a changed shape is kept.
                if (inherited == null || member.IsSameAs(inherited) == false)
                {
                    result.Add(new KeyValuePair<String, Member>(name, member));
                }
            }

            return result;
        }

        /// <summary>
        /// All static members reachable through a type and its base classes,
        /// with names that are already declared lower in the chain dropped.
        /// </summary>
        public List<StaticMember> GetStaticMembers(INamedTypeSymbol type)
        {
            var result = new List<StaticMember>();
            // Names already taken by a more derived class; the most derived declaration of a name
            // wins.
            var seen = new HashSet<String>(StringComparer.Ordinal);

            // Walks the type and every base class, most derived first.
            for (var current = type; current != null; current = current.BaseType)
            {
                var found = new List<StaticMember>();

                // Finds or creates the entry for a name within the current class only.
                StaticMember Get(String name)
                {
                    var member = found.FirstOrDefault(m => m.Name == name);

                    if (member == null)
                    {
                        member = new StaticMember(name);
                        found.Add(member);
                    }

                    return member;
                }

                foreach (var method in current.GetMembers().OfType<IMethodSymbol>())
                {
                    // Public static ordinary methods only; an extension method qualifies only when
                    // its first parameter is the window.
                    if (method.IsStatic && method.MethodKind == MethodKind.Ordinary && method.DeclaredAccessibility == Accessibility.Public &&
                        (method.IsExtensionMethod == false || TakesWindow(method)))
                    {
                        var accessor = GetAccessor(method);

                        foreach (var name in GetDomNames(method))
                        {
                            var member = Get(name);

                            // Only exact Getter or Setter values fill the accessor slots; anything
                            // else, -1 included, is treated as an overload.
                            if (accessor == Getter)
                            {
                                member.Getter = method;
                            }
                            else if (accessor == Setter)
                            {
                                member.Setter = method;
                            }
                            else
                            {
                                member.Overloads.Add(method);
                            }
                        }
                    }
                }

                // Properties are read after methods, so a static property replaces any method
                // entries of the same name in the same class.
                foreach (var property in current.GetMembers().OfType<IPropertySymbol>())
                {
                    if (property.IsStatic && property.DeclaredAccessibility == Accessibility.Public)
                    {
                        foreach (var name in GetDomNames(property))
                        {
                            found.RemoveAll(m => m.Name == name);
                            found.Add(new StaticMember(name) { Property = property });
                        }
                    }
                }

                foreach (var member in found)
                {
                    // An entry is kept only if no more derived class already produced the name.
                    if (seen.Add(member.Name))
                    {
                        result.Add(member);
                    }
                }
            }

            return result;
        }

        /// <summary>True when the first parameter of the method is the window.</summary>
        public Boolean TakesWindow(IMethodSymbol method) =>
            method.Parameters.Length > 0 && Window != null &&
            SymbolEqualityComparer.Default.Equals(method.Parameters[0].Type, Window);

        /// <summary>
        /// Sorts the own enums into literal enums, standalone enums without an
        /// interface of the same name, and the constants each owner exposes.
        /// </summary>
        public void ClassifyEnums(List<INamedTypeSymbol> literals, List<KeyValuePair<String, INamedTypeSymbol>> standalone, List<KeyValuePair<String, KeyValuePair<String, Double>>> owned)
        {
            // Case-insensitive, so an interface named "node" and an enum named "Node" count as the
            // same name.
            var interfaceNames = new HashSet<String>(StringComparer.OrdinalIgnoreCase);

            foreach (var type in GetAllTypes(Compilation.Assembly.GlobalNamespace))
            {
                // Any public non-enum type with a DOM name counts, nested types and static classes
                // included; only its first name is used.
                if (type.TypeKind != TypeKind.Enum && type.DeclaredAccessibility == Accessibility.Public)
                {
                    var name = GetDomNames(type).FirstOrDefault();

                    if (name != null)
                    {
                        interfaceNames.Add(name);
                    }
                }
            }

            foreach (var type in Enums)
            {
                // The same literal test Catalog uses; a named enum with DomLiterals also lands
                // here.
                if (Has(type, "AngleSharp.Attributes.DomLiteralsAttribute") ||
                    String.Equals(type.ToDisplayString(), "AngleSharp.Dom.DocumentReadyState", StringComparison.Ordinal))
                {
                    literals.Add(type);
                    continue;
                }

                // Safe to index: every non-literal enum in Enums was added only when it had at
                // least one DOM name.
                var domName = GetDomNames(type)[0];

                // An enum is standalone only when no public non-enum type shares its name.
                if (interfaceNames.Contains(domName) == false)
                {
                    standalone.Add(new KeyValuePair<String, INamedTypeSymbol>(domName, type));
                }

                // Owner is the mapped name for the listed enums, otherwise the enum's own DOM
                // name.
                var owner = ConstantOwners.TryGetValue(type.ToDisplayString(), out var mapped) ? mapped : domName;

                foreach (var field in type.GetMembers().OfType<IFieldSymbol>().Where(m => m.HasConstantValue))
                {
                    var constant = GetDomNames(field).FirstOrDefault();

                    // Only upper-case constant names are kept, and a name repeated under the same
                    // owner is kept once, first seen; NodeType and DocumentPositions both map to
                    // "Node" and share that dedup.
                    if (constant != null && IsConstantName(constant) && owned.Any(m => m.Key == owner && m.Value.Key == constant) == false)
                    {
                        // Constants are widened to Double whatever the enum's underlying integer
                        // type.
                        owned.Add(new KeyValuePair<String, KeyValuePair<String, Double>>(owner, new KeyValuePair<String, Double>(constant, Convert.ToDouble(field.ConstantValue))));
                    }
                }
            }
        }

        /// <summary>
        /// "ELEMENT_NODE" and "A1_B" pass; "Element" fails on its lower-case letters, and an empty
        /// name fails the length test.
        /// </summary>
        private static Boolean IsConstantName(String name) =>
            name.Length > 0 && Char.IsUpper(name[0]) &&
            name.All(c => Char.IsUpper(c) || Char.IsDigit(c) || c == '_');

        #endregion
    }
}
