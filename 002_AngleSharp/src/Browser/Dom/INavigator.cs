namespace AngleSharp.Browser.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The state and identity of the user agent.
/// </summary>
[DomName("Navigator")]
public interface INavigator : INavigatorId, INavigatorContentUtilities, INavigatorStorageUtilities, INavigatorOnline
{
}
