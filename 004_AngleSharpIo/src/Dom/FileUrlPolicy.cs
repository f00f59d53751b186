/*
 * Allows a target URL unless it uses the file scheme while the document URL is missing or not
 * itself a file URL; the scheme comparison ignores case.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Dom;
    using System;

    internal static class FileUrlPolicy
    {
        public static Boolean IsAllowed(Url? document, Url? target)
        {
            return target is null || !IsFile(target) || document is not null && IsFile(document);
        }

        private static Boolean IsFile(Url url)
        {
            return String.Equals(url.Scheme, ProtocolNames.File, StringComparison.OrdinalIgnoreCase);
        }
    }
}
