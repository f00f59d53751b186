namespace AngleSharp.Dom;

using System;
using System.Collections.Generic;

/// <summary>
/// What a host reads from a custom element's constructor when it is defined.
/// </summary>
public sealed class CustomElementDescription
{
    /// <summary>
    /// Gets the names of the attributes whose changes are reported.
    /// </summary>
    public IReadOnlyList<String> ObservedAttributes { get; init; } = Array.Empty<String>();

    /// <summary>
    /// Gets the lifecycle callbacks by name, such as connectedCallback. The host alone knows
    /// what a callback is; the registry hands it back to the host's Invoke.
    /// </summary>
    public IReadOnlyDictionary<String, Object> Callbacks { get; init; } = new Dictionary<String, Object>();
}
