namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Io.PermissionsApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// Reads and writes the text of the platform's clipboard (navigator.clipboard).
/// </summary>
[DomName("Clipboard")]
public sealed class Clipboard
{
    private readonly IClipboardPlatform _platform;
    private readonly Permissions? _permissions;

    /// <summary>
    /// Creates a clipboard over the platform.
    /// </summary>
    /// <param name="platform">The clipboard of the platform.</param>
    public Clipboard(IClipboardPlatform platform)
        : this(platform, null)
    {
    }

    /// <summary>
    /// Creates a clipboard over the platform that asks for clipboard-read and clipboard-write.
    /// </summary>
    /// <param name="platform">The clipboard of the platform.</param>
    /// <param name="permissions">The optional permissions; without them no check is made.</param>
    public Clipboard(IClipboardPlatform platform, Permissions? permissions)
    {
        _platform = platform ?? throw new ArgumentNullException(nameof(platform));
        _permissions = permissions;
    }

    /// <summary>
    /// Reads the text of the clipboard.
    /// </summary>
    [DomName("readText")]
    public async Task<String> ReadText()
    {
        if (_permissions is not null)
        {
            await _permissions.EnsureGrantedAsync(PermissionNames.ClipboardRead).ConfigureAwait(false);
        }

        return await _platform.ReadTextAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Replaces the content of the clipboard with the text.
    /// </summary>
    /// <param name="data">The text to write.</param>
    [DomName("writeText")]
    public async Task WriteText(String data)
    {
        if (_permissions is not null)
        {
            await _permissions.EnsureGrantedAsync(PermissionNames.ClipboardWrite).ConfigureAwait(false);
        }

        await _platform.WriteTextAsync(data).ConfigureAwait(false);
    }
}
