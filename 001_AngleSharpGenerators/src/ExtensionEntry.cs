namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The extension methods of a holder under one DOM name, by role.
    /// </summary>
    sealed class ExtensionEntry
    {
        #region Properties

        /// <summary>The attribute that assignments are forwarded to, if any.</summary>
        public String? Forward { get; set; }

        /// <summary>The getter of an attribute.</summary>
        public IMethodSymbol? Getter { get; set; }

        /// <summary>The setter of an attribute.</summary>
        public IMethodSymbol? Setter { get; set; }

        /// <summary>The adder of an event handler attribute.</summary>
        public IMethodSymbol? Adder { get; set; }

        /// <summary>The remover of an event handler attribute.</summary>
        public IMethodSymbol? Remover { get; set; }

        /// <summary>The overloads of an operation.</summary>
        public List<IMethodSymbol> Overloads { get; } = new List<IMethodSymbol>();

        #endregion
    }
}
