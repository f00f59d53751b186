/*
 * Holds the name, key path and uniqueness of an index of an object store. A null name or key path
 * becomes an empty string, so neither property is null, and Clone returns a new instance with the
 * same three values.
 */
namespace AngleSharp.Io.IndexedDb
{
    using System;

    /// <summary>
    /// Describes an index of an object store.
    /// </summary>
    sealed class IndexedDbIndexDefinition
    {
        #region ctor

        public IndexedDbIndexDefinition(String name, String keyPath, Boolean unique)
        {
            Name = name ?? String.Empty;
            KeyPath = keyPath ?? String.Empty;
            Unique = unique;
        }

        #endregion

        #region Properties

        public String Name { get; }

        public String KeyPath { get; }

        public Boolean Unique { get; }

        #endregion

        #region Methods

        public IndexedDbIndexDefinition Clone() =>
            new IndexedDbIndexDefinition(Name, KeyPath, Unique);

        #endregion
    }
}
