namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A static member of a class or namespace, under one DOM name.
    /// </summary>
    sealed class StaticMember
    {
        #region Ctor

        public StaticMember(String name)
        {
            Name = name;
        }

        #endregion

        #region Properties

        /// <summary>The DOM name.</summary>
        public String Name { get; }

        /// <summary>The static property of an attribute.</summary>
        public IPropertySymbol? Property { get; set; }

        /// <summary>The static getter method of an attribute.</summary>
        public IMethodSymbol? Getter { get; set; }

        /// <summary>The static setter method of an attribute.</summary>
        public IMethodSymbol? Setter { get; set; }

        /// <summary>The overloads of a static operation.</summary>
        public List<IMethodSymbol> Overloads { get; } = new List<IMethodSymbol>();

        #endregion
    }
}
