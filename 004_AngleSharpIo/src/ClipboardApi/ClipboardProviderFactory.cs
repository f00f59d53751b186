namespace AngleSharp.Io.ClipboardApi;

using AngleSharp.Browser.Dom;
using AngleSharp.Io.Dom;
using System.Runtime.CompilerServices;

/// <summary>
/// Gives each navigator one clipboard over the IClipboardPlatform among the services of its
/// context; without a platform every call fails with NotAllowedError.
/// </summary>
public sealed class ClipboardProviderFactory : IClipboardProviderFactory
{
    private readonly ConditionalWeakTable<INavigator, Clipboard> _clipboards = new();

    /// <summary>
    /// Gets the clipboard of the navigator.
    /// </summary>
    /// <param name="navigator">The navigator.</param>
    public Clipboard GetClipboard(INavigator navigator) => _clipboards.GetValue(navigator, _ =>
        new Clipboard(navigator.GetContext()?.GetService<IClipboardPlatform>() ?? new DeniedClipboardPlatform(), navigator.Permissions()));
}
