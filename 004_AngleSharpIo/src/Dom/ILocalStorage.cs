namespace AngleSharp.Io.Dom;

/// <summary>
/// The storage that a window keeps across sessions (localStorage).
/// </summary>
public interface ILocalStorage : IStorage
{
}
