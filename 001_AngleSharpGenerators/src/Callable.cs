namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;

    /// <summary>
    /// One overload of an operation.
    /// </summary>
    sealed class Callable
    {
        #region Ctor

        public Callable(CallableKind kind, ISymbol symbol, INamedTypeSymbol owner, Boolean isExtension)
        {
            Kind = kind;
            Symbol = symbol;
            Owner = owner;
            IsExtension = isExtension;
        }

        #endregion

        #region Properties

        /// <summary>The kind of the overload.</summary>
        public CallableKind Kind { get; }

        /// <summary>The method, or the property of a getter or indexer.</summary>
        public ISymbol Symbol { get; }

        /// <summary>The type of the tree or the holder that declares it.</summary>
        public INamedTypeSymbol Owner { get; }

        /// <summary>True when the overload is an extension method.</summary>
        public Boolean IsExtension { get; }

        #endregion
    }
}
