namespace AngleSharp.Dom;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A list of strings that asks for them anew on every access.
/// </summary>
/// <param name="items">Gives the current strings.</param>
sealed class StringList(Func<IEnumerable<String>> items) : IStringList
{
    /// <inheritdoc />
    public String? this[Int32 index] => index < 0 ? null : items().ElementAtOrDefault(index);

    /// <inheritdoc />
    public Int32 Length => items().Count();

    /// <inheritdoc />
    public Boolean Contains(String entry) => items().Contains(entry);

    /// <inheritdoc />
    public IEnumerator<String> GetEnumerator() => items().ToList().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
