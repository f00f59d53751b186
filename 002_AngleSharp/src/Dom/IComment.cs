namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// A comment node.
/// </summary>
[DomName("Comment")]
public interface IComment : ICharacterData
{
}
