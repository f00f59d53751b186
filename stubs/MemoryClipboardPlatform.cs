// Stand-in for the clipboard of an operating system (IClipboardPlatform of 004): this project
// drives no desktop. It keeps the clipboard's text in memory.
namespace AngleSharp.Stubs;

using AngleSharp.Io.Dom;
using System;
using System.Threading.Tasks;

/// <summary>
/// A clipboard that holds its text in memory.
/// </summary>
public sealed class MemoryClipboardPlatform : IClipboardPlatform
{
    /// <summary>
    /// Gets or sets the text on the clipboard.
    /// </summary>
    public String Text { get; set; } = String.Empty;

    /// <inheritdoc />
    public Task<String> ReadTextAsync() => Task.FromResult(Text);

    /// <inheritdoc />
    public Task WriteTextAsync(String text)
    {
        Text = text;
        return Task.CompletedTask;
    }
}
