namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A catalogued DOM interface, class or mixin, possibly a constructed
    /// instantiation of a generic definition.
    /// </summary>
    sealed class DomType
    {
        #region Ctor

        public DomType(INamedTypeSymbol symbol, List<String> names, Boolean isMixin, Boolean noInterfaceObject, Boolean isOwn, List<String> exposed)
        {
            Symbol = symbol;
            Names = names;
            IsMixin = isMixin;
            NoInterfaceObject = noInterfaceObject;
            IsOwn = isOwn;
            Exposed = exposed;
        }

        #endregion

        #region Properties

        /// <summary>The type symbol.</summary>
        public INamedTypeSymbol Symbol { get; }

        /// <summary>The DOM names: the primary name first, then the aliases.</summary>
        public List<String> Names { get; }

        /// <summary>The primary DOM name.</summary>
        public String Name => Names[0];

        /// <summary>True when the type is a mixin.</summary>
        public Boolean IsMixin { get; }

        /// <summary>True when the type has no interface object.</summary>
        public Boolean NoInterfaceObject { get; }

        /// <summary>True when the type belongs to the compilation's own assembly.</summary>
        public Boolean IsOwn { get; }

        /// <summary>The targets of the type's DomExposed attributes.</summary>
        public List<String> Exposed { get; }

        /// <summary>True for a generic type definition, false for a constructed instantiation.</summary>
        public Boolean IsGenericDefinition =>
            Symbol.IsGenericType && SymbolEqualityComparer.Default.Equals(Symbol, Symbol.OriginalDefinition);

        /// <summary>True when the type is a further declaration under a taken name.</summary>
        public Boolean IsVariant { get; set; }

        /// <summary>The catalogued base, if any.</summary>
        public DomType? Base { get; set; }

        /// <summary>The mixins the type includes itself.</summary>
        public List<DomType> Mixins { get; } = new List<DomType>();

        /// <summary>The types of the tree that neither the base nor a mixin covers, or null before the analysis.</summary>
        public HashSet<ITypeSymbol>? Flatten { get; set; }

        #endregion
    }
}
