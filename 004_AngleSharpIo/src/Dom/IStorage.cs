using AngleSharp.Attributes;
using System;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents the interface to the storage mechanism of the site.
    /// </summary>
    /// <remarks>The specification is defined at http://html.spec.whatwg.org/multipage/webstorage.html#the-storage-interface.</remarks>
    [DomName("Storage"), DomExposed("Window")]
    public interface IStorage
    {
        /// <summary>
        /// Gets the number of items stored that belong to the current script context.
        /// </summary>
        [DomName("length")]
        Int32 Length { get; }

        /// <summary>
        /// Gets the key at the specified index.
        /// </summary>
        /// <param name="index">The index of the key to retrieve.</param>
        /// <returns>The key at the specified index.</returns>
        [DomName("key")]
        String Key(Int32 index);

        /// <summary>
        /// Gets or sets the value with the specified key.
        /// </summary>
        /// <param name="key">The key of the item to get or set.</param>
        /// <returns>The value stored with the specified key.</returns>
        [DomAccessor(Accessors.Getter | Accessors.Setter)]
        String this[String key] { get; set; }

        /// <summary>
        /// Removes the item with the specified key.
        /// </summary>
        /// <param name="key">The key of the item to remove.</param>
        [DomName("removeItem"), DomAccessor(Accessors.Deleter)]
        void Remove(String key);

        /// <summary>
        /// Clears all items in the storage.
        /// </summary>
        [DomName("clear")]
        void Clear();
    }
}
