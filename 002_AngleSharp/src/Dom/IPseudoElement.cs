namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A pseudo element of an element.
/// </summary>
[DomName("PseudoElement")]
public interface IPseudoElement : IElement
{
}
