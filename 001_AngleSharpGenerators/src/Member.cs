namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A member of the declared shape of a type, under one DOM name.
    /// </summary>
    sealed class Member
    {
        #region Ctor

        public Member(MemberKind kind, INamedTypeSymbol owner)
        {
            Kind = kind;
            Owner = owner;
        }

        #endregion

        #region Properties

        /// <summary>The kind of the member.</summary>
        public MemberKind Kind { get; }

        /// <summary>The type of the tree or the holder that declares it.</summary>
        public INamedTypeSymbol Owner { get; }

        /// <summary>The property of an attribute.</summary>
        public IPropertySymbol? Property { get; set; }

        /// <summary>The event of an event handler attribute.</summary>
        public IEventSymbol? Event { get; set; }

        /// <summary>The attribute that assignments are forwarded to, if any.</summary>
        public String? ForwardTo { get; set; }

        /// <summary>True when the attribute returns the same object each time.</summary>
        public Boolean SameObject { get; set; }

        /// <summary>The extension getter of an attribute.</summary>
        public IMethodSymbol? Getter { get; set; }

        /// <summary>The extension setter of an attribute.</summary>
        public IMethodSymbol? Setter { get; set; }

        /// <summary>The extension adder of an event handler attribute.</summary>
        public IMethodSymbol? Adder { get; set; }

        /// <summary>The extension remover of an event handler attribute.</summary>
        public IMethodSymbol? Remover { get; set; }

        /// <summary>True when the whole member comes from an extension holder.</summary>
        public Boolean FromExtension { get; set; }

        /// <summary>True when a holder added overloads to the operation.</summary>
        public Boolean Extended { get; set; }

        /// <summary>The overloads of an operation.</summary>
        public List<Callable> Overloads { get; } = new List<Callable>();

        #endregion

        #region Methods

        /// <summary>
        /// True when the other member is declared by the same symbols in the same form.
        /// </summary>
        public Boolean IsSameAs(Member other) =>
            Kind == other.Kind &&
            SymbolEqualityComparer.Default.Equals(Owner, other.Owner) &&
            SymbolEqualityComparer.Default.Equals(Property, other.Property) &&
            SymbolEqualityComparer.Default.Equals(Event, other.Event) &&
            SymbolEqualityComparer.Default.Equals(Getter, other.Getter) &&
            SymbolEqualityComparer.Default.Equals(Setter, other.Setter) &&
            SymbolEqualityComparer.Default.Equals(Adder, other.Adder) &&
            SymbolEqualityComparer.Default.Equals(Remover, other.Remover) &&
            String.Equals(ForwardTo, other.ForwardTo, StringComparison.Ordinal) &&
            SameObject == other.SameObject &&
            Overloads.Count == other.Overloads.Count &&
            Overloads.Zip(other.Overloads, (m, n) =>
                m.Kind == n.Kind && m.IsExtension == n.IsExtension && SymbolEqualityComparer.Default.Equals(m.Symbol, n.Symbol)).All(m => m);

        #endregion
    }
}
