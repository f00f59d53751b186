namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A signal that tells if an operation was aborted.
/// </summary>
[DomName("AbortSignal")]
public interface IAbortSignal
{
}
