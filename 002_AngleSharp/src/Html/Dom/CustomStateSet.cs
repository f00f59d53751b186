namespace AngleSharp.Html.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;

/// <summary>
/// The custom states of a custom element, a set of strings.
/// </summary>
[DomName("CustomStateSet")]
public sealed class CustomStateSet
{
    private readonly HashSet<String> _states = new(StringComparer.Ordinal);

    /// <summary>
    /// Gets the number of states.
    /// </summary>
    [DomName("size")]
    public Int32 Size => _states.Count;

    /// <summary>
    /// Adds the state.
    /// </summary>
    [DomName("add")]
    public void Add(String state) => _states.Add(state);

    /// <summary>
    /// Removes the state and returns if it was in the set.
    /// </summary>
    [DomName("delete")]
    public Boolean Delete(String state) => _states.Remove(state);

    /// <summary>
    /// Checks if the state is in the set.
    /// </summary>
    [DomName("has")]
    public Boolean Has(String state) => _states.Contains(state);

    /// <summary>
    /// Removes all states.
    /// </summary>
    [DomName("clear")]
    public void Clear() => _states.Clear();
}
