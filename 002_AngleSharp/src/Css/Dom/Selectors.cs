namespace AngleSharp.Css.Dom;

using System;
using System.Collections.Generic;

/// <summary>
/// A selector made of a list of selectors. Its text and specificity are computed once and
/// computed again after a change of the list.
/// </summary>
abstract class Selectors
{
    protected readonly List<ISelector> _selectors = new();
    private String? _text;
    private Priority? _specificity;

    /// <summary>
    /// Gets the specificity of the selector.
    /// </summary>
    public Priority Specificity => _specificity ??= ComputeSpecificity();

    /// <summary>
    /// Gets the serialized selector.
    /// </summary>
    public String Text => _text ??= Stringify();

    /// <summary>
    /// Appends a selector to the list.
    /// </summary>
    /// <param name="selector">The selector to append.</param>
    public void Add(ISelector selector)
    {
        _selectors.Add(selector);
        Invalidate();
    }

    /// <summary>
    /// Drops what was computed from the list.
    /// </summary>
    protected virtual void Invalidate()
    {
        _text = null;
        _specificity = null;
    }

    /// <summary>
    /// Serializes the selector.
    /// </summary>
    protected abstract String Stringify();

    /// <summary>
    /// Computes the specificity of the selector.
    /// </summary>
    protected abstract Priority ComputeSpecificity();
}
