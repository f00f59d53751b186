namespace AngleSharp.Browser.Dom;

using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The navigator of a window, with the plain values of a user agent that has no user interface.
/// </summary>
public sealed partial class Navigator : INavigator
{
    internal Navigator(IBrowsingContext? context)
    {
        Context = context;
    }

    /// <summary>
    /// Gets the browsing context of the navigator's window.
    /// </summary>
    public IBrowsingContext? Context { get; }

    /// <summary>
    /// Gets or sets the languages the user prefers, most preferred first; null for those of
    /// GetLanguages(null).
    /// </summary>
    public String[]? Languages { get; set; }

    /// <summary>
    /// Gets "Netscape", the name the HTML standard asks for.
    /// </summary>
    public String Name => "Netscape";

    /// <summary>
    /// Gets "4.0", a version the HTML standard allows.
    /// </summary>
    public String Version => "4.0";

    /// <summary>
    /// Gets the empty string, which the HTML standard allows instead of the platform.
    /// </summary>
    public String Platform => String.Empty;

    /// <summary>
    /// Gets the user agent string.
    /// </summary>
    public String UserAgent => "Mozilla/5.0 (compatible; AngleSharp)";

    /// <summary>
    /// Gets true, as nothing here tells that the user agent is offline.
    /// </summary>
    public Boolean IsOnline => true;

    /// <summary>
    /// Does nothing, as there is no storage mutex to release.
    /// </summary>
    public void WaitForStorageUpdates()
    {
    }

    /// <summary>
    /// Gets the language tags of a culture, from the most specific one to its neutral culture,
    /// e.g. "de-CH" and "de".
    /// </summary>
    /// <param name="source">A CultureInfo, or null for the current UI culture.</param>
    /// <returns>The language tags; "en-US" for the invariant culture.</returns>
    public static String[] GetLanguages(Object? source)
    {
        var languages = new List<String>();

        for (var culture = source as CultureInfo ?? CultureInfo.CurrentUICulture; culture.Name.Length > 0; culture = culture.Parent)
        {
            languages.Add(culture.Name);
        }

        return languages.Count > 0 ? languages.ToArray() : ["en-US"];
    }
}
