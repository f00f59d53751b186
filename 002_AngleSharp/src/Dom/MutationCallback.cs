namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// Receives the changes that a mutation observer recorded.
/// </summary>
/// <param name="mutations">The recorded changes.</param>
/// <param name="observer">The observer that recorded them.</param>
[DomName("MutationCallback")]
public delegate void MutationCallback(IMutationRecord[] mutations, MutationObserver observer);
