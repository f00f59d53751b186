namespace AngleSharp.Io.Dom;

/// <summary>
/// The storage that a window keeps for its session (sessionStorage).
/// </summary>
public interface ISessionStorage : IStorage
{
}
