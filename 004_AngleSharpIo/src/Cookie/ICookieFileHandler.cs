using AngleSharp;
using AngleSharp.Browser;
using AngleSharp.Dom;
using AngleSharp.Io;
using AngleSharp.Io.Cookie;
using System;
using System.IO.Compression;

namespace AngleSharp.Io.Cookie
{
    /// <summary>
    /// Defines the interface for handling cookies in a simple file.
    /// </summary>
    public interface ICookieFileHandler
    {
        /// <summary>
        /// Reads the file containing all cookies.
        /// </summary>
        /// <returns>The content of the file, normally stored a Base-64 GZip compressed.</returns>
        String ReadFile();

        /// <summary>
        /// Writes the file containing all cookies.
        /// </summary>
        /// <param name="content">The content of the file.</param>
        void WriteFile(String content);
    }
}
