namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The declared shape of a catalogued type: its members by name and its indexers.
    /// </summary>
    sealed class Simulation
    {
        #region Properties

        /// <summary>The members by DOM name.</summary>
        public Dictionary<String, Member> Members { get; } = new Dictionary<String, Member>(StringComparer.Ordinal);

        /// <summary>The DOM names in the order they were first defined.</summary>
        public List<String> Order { get; } = new List<String>();

        /// <summary>The numeric indexer, if any.</summary>
        public IPropertySymbol? NumericIndexer { get; set; }

        /// <summary>The named getter, if any.</summary>
        public IPropertySymbol? NamedGetter { get; set; }

        /// <summary>The named setter, if any.</summary>
        public IPropertySymbol? NamedSetter { get; set; }

        /// <summary>The item indexer of the collection, if any.</summary>
        public IPropertySymbol? CollectionIndexer { get; set; }

        /// <summary>The length of the collection, if any.</summary>
        public IPropertySymbol? CollectionLength { get; set; }

        /// <summary>True once both parts of the collection are found.</summary>
        public Boolean? Collection { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Defines the member under the given name, unless the name is already defined.
        /// </summary>
        public void Define(String name, Member member)
        {
            if (IsDeclared(name) == false)
            {
                Members.Add(name, member);
                Order.Add(name);
            }
        }

        /// <summary>True when a member is defined under the given name.</summary>
        public Boolean IsDeclared(String name) => Members.ContainsKey(name);

        #endregion
    }
}
