/*
 * Implements a clipboard platform where both read and write throw a DOM exception carrying the
 * not-allowed error, instead of returning a task.
 */
using System;
using System.Threading.Tasks;

namespace AngleSharp.Io.Dom
{
    internal sealed class DeniedClipboardPlatform : IClipboardPlatform
    {
        public Task<String> ReadTextAsync()
        {
            throw new AngleSharp.Dom.DomException(Io.Dom.Permissions.NotAllowedError);
        }

        public Task WriteTextAsync(String text)
        {
            throw new AngleSharp.Dom.DomException(Io.Dom.Permissions.NotAllowedError);
        }
    }
}
