namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// Method-based access to storage items.
/// </summary>
[DomExposed("Storage")]
public static class StorageExtensions
{
    /// <summary>
    /// Gets the value stored for the given key.
    /// </summary>
    [DomName("getItem")]
    public static String GetItem(this IStorage storage, String key) => storage[key];

    /// <summary>
    /// Stores the value for the given key.
    /// </summary>
    [DomName("setItem")]
    public static void SetItem(this IStorage storage, String key, String value)
    {
        // Same as assigning through the indexer; this only offers the script-facing setItem form.
        storage[key] = value;
    }
}
