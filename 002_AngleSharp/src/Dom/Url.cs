namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

/// <summary>
/// A URL split into its parts, as the URL standard describes it. The special schemes (http,
/// https, ws, wss, ftp, file) are parsed and resolved with System.Uri, which normalizes the
/// host and the default port; other schemes are split here, with an opaque
/// path (e.g. "about:blank", "mailto:a@b.c") when no "/" follows the colon.
/// <para>
/// A string without a scheme and without a base gives a relative Url (IsRelative); one that
/// cannot be parsed gives an invalid Url (IsInvalid). Both keep the given text as Href and
/// have empty parts; the setters other than Href leave them unchanged.
/// </para>
/// </summary>
[DomName("URL")]
public sealed class Url : IEquatable<Url>
{
    const String FragmentSet = " \"<>`";
    const String QuerySet = " \"#<>";
    const String SpecialQuerySet = " \"#<>'";
    const String PathSet = " \"#<>?`{}";
    const String UserInfoSet = " \"#<>?`{}/:;=@[\\]^|";

    static readonly Dictionary<String, Int32> SpecialSchemes = new(StringComparer.Ordinal)
    {
        ["ftp"] = 21,
        ["file"] = -1,
        ["http"] = 80,
        ["https"] = 443,
        ["ws"] = 80,
        ["wss"] = 443,
    };

    String _raw = String.Empty;
    String _scheme = String.Empty;
    String _username = String.Empty;
    String _password = String.Empty;
    /// <summary>
    /// Null when there is no authority (an opaque path, or e.g. "foo:/x").
    /// </summary>
    String? _host;
    String _port = String.Empty;
    String _path = String.Empty;
    String? _query;
    String? _fragment;
    Boolean _opaque;
    Boolean _invalid;
    Boolean _relative;
    UrlSearchParams? _params;

    /// <summary>
    /// Parses an address without a base.
    /// </summary>
    /// <param name="address">The address.</param>
    public Url(String address)
    {
        Parse(address ?? String.Empty, null);
    }

    /// <summary>
    /// Parses an address against a base address, as the script constructor URL(url, base)
    /// does.
    /// </summary>
    /// <param name="address">The address, absolute or relative to the base.</param>
    /// <param name="baseAddress">The absolute base address, if any.</param>
    /// <exception cref="ArgumentException">The base is no absolute URL, or the address does not
    /// give one.</exception>
    [DomConstructor]
    public Url(String? address, String? baseAddress)
    {
        var baseUrl = baseAddress is null ? null : new Url(baseAddress);

        if (baseUrl is not null && !baseUrl.IsAbsolute)
        {
            throw new ArgumentException($"The base '{baseAddress}' is no absolute URL.", nameof(baseAddress));
        }

        Parse(address ?? String.Empty, baseUrl);

        if (!IsAbsolute)
        {
            throw new ArgumentException($"The address '{address}' gives no absolute URL.", nameof(address));
        }
    }

    /// <summary>
    /// Resolves an address against a base Url. A relative or invalid base counts as none.
    /// </summary>
    /// <param name="baseAddress">The base.</param>
    /// <param name="relativeAddress">The address, absolute or relative to the base.</param>
    public Url(Url baseAddress, String relativeAddress)
    {
        Parse(relativeAddress ?? String.Empty, baseAddress);
    }

    /// <summary>
    /// Copies the Url; the copy has its own searchParams.
    /// </summary>
    /// <param name="address">The Url to copy.</param>
    public Url(Url address)
    {
        CopyFrom(address);
    }

    /// <summary>
    /// Parses an address without a base, as new Url(address) does.
    /// </summary>
    /// <param name="address">The address.</param>
    /// <returns>The Url, maybe relative or invalid.</returns>
    public static Url Create(String address) => new(address);

    /// <summary>
    /// Gets whether the address could not be parsed.
    /// </summary>
    public Boolean IsInvalid => _invalid;

    /// <summary>
    /// Gets whether the address had no scheme and there was no base to resolve it against.
    /// </summary>
    public Boolean IsRelative => _relative;

    /// <summary>
    /// Gets or sets the whole URL. Setting it parses the value as an absolute address and
    /// replaces the searchParams' pairs.
    /// </summary>
    /// <exception cref="ArgumentException">The value set is no absolute URL.</exception>
    [DomName("href")]
    public String Href
    {
        get => Serialize();
        set
        {
            var parsed = new Url(value ?? String.Empty);

            if (!parsed.IsAbsolute)
            {
                throw new ArgumentException($"The address '{value}' is no absolute URL.", nameof(value));
            }

            CopyFrom(parsed);
            _params?.Reset(_query);
        }
    }

    /// <summary>
    /// Gets the origin: scheme://host[:port] for http, https, ws, wss and ftp, the origin of the
    /// inner URL for blob, else "null".
    /// </summary>
    [DomName("origin")]
    public String Origin
    {
        get
        {
            if (!IsAbsolute)
            {
                return "null";
            }
            else if (_scheme == "blob")
            {
                var inner = new Url(_path);
                return inner._scheme is "http" or "https" ? inner.Origin : "null";
            }
            else if (_scheme != "file" && SpecialSchemes.ContainsKey(_scheme))
            {
                return _scheme + "://" + Host;
            }

            return "null";
        }
    }

    /// <summary>
    /// Gets the scheme in lower case, without the colon.
    /// </summary>
    public String Scheme => _scheme;

    /// <summary>
    /// Gets or sets the scheme with the colon, e.g. "https:". A special scheme cannot become a
    /// non-special one and back; a port that becomes the default one is dropped.
    /// </summary>
    [DomName("protocol")]
    public String Protocol
    {
        get => _scheme.Length > 0 ? _scheme + ":" : String.Empty;
        set
        {
            var colon = (value ?? String.Empty).IndexOf(':');
            var scheme = (colon < 0 ? value ?? String.Empty : value![..colon]).ToLowerInvariant();

            if (IsAbsolute && SchemeLength(scheme + ":") == scheme.Length &&
                IsSpecial(scheme) == IsSpecial(_scheme) &&
                !(scheme == "file" && (_username.Length > 0 || _password.Length > 0 || _port.Length > 0)) &&
                !(_scheme == "file" && _host == String.Empty))
            {
                _scheme = scheme;

                if (_port == DefaultPort(scheme))
                {
                    _port = String.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the user name, percent-encoded; null or empty removes it. Ignored for a URL
    /// without host and for file URLs.
    /// </summary>
    [DomName("username")]
    [AllowNull]
    public String UserName
    {
        get => _username;
        set
        {
            if (CanHaveCredentials)
            {
                _username = Encode(value ?? String.Empty, UserInfoSet);
            }
        }
    }

    /// <summary>
    /// Gets or sets the password, percent-encoded; null or empty removes it. Ignored for a URL
    /// without host and for file URLs.
    /// </summary>
    [DomName("password")]
    [AllowNull]
    public String Password
    {
        get => _password;
        set
        {
            if (CanHaveCredentials)
            {
                _password = Encode(value ?? String.Empty, UserInfoSet);
            }
        }
    }

    /// <summary>
    /// Gets or sets the host name with the port, if it is not the default one. Setting it
    /// without a port keeps the current port.
    /// </summary>
    [DomName("host")]
    public String Host
    {
        get => (_host ?? String.Empty) + (_port.Length > 0 ? ":" + _port : String.Empty);
        set => SetHost(value ?? String.Empty, true);
    }

    /// <summary>
    /// Gets or sets the host name (IPv6 addresses in brackets, names in ASCII). A value with a
    /// port is ignored.
    /// </summary>
    [DomName("hostname")]
    public String HostName
    {
        get => _host ?? String.Empty;
        set => SetHost(value ?? String.Empty, false);
    }

    /// <summary>
    /// Gets or sets the port; empty when it is the scheme's default one. Setting takes the
    /// leading digits, drops the default port and ignores values above 65535.
    /// </summary>
    [DomName("port")]
    public String Port
    {
        get => _port;
        set
        {
            var text = value ?? String.Empty;
            var length = 0;

            while (length < text.Length && Char.IsAsciiDigit(text[length]))
            {
                length++;
            }

            if (!CanHaveCredentials)
            {
                return;
            }
            else if (text.Length == 0)
            {
                _port = String.Empty;
            }
            else if (length > 0 && Int32.TryParse(text.AsSpan(0, length), NumberStyles.None, CultureInfo.InvariantCulture, out var port) && port <= 65535)
            {
                var digits = port.ToString(CultureInfo.InvariantCulture);
                _port = digits == DefaultPort(_scheme) ? String.Empty : digits;
            }
        }
    }

    /// <summary>
    /// Gets or sets the path, percent-encoded. Setting resolves "." and ".." segments and, for
    /// special schemes, adds the leading "/". Ignored for opaque paths.
    /// </summary>
    [DomName("pathname")]
    public String PathName
    {
        get => _path;
        set
        {
            if (!IsAbsolute || _opaque)
            {
                return;
            }

            var path = value ?? String.Empty;

            if (IsSpecial(_scheme))
            {
                path = path.Replace('\\', '/');
            }

            if ((IsSpecial(_scheme) || _host is not null && path.Length > 0) && !path.StartsWith('/'))
            {
                path = "/" + path;
            }

            _path = RemoveDotSegments(Encode(path, PathSet));
        }
    }

    /// <summary>
    /// Gets the opaque path of a URL such as "about:blank" (then "blank"), else the empty
    /// string.
    /// </summary>
    public String Data => _opaque ? _path : String.Empty;

    /// <summary>
    /// Gets or sets the query with a leading "?", or the empty string if it is empty or
    /// missing. Setting replaces the searchParams' pairs; the empty string removes the query.
    /// </summary>
    [DomName("search")]
    public String Search
    {
        get => String.IsNullOrEmpty(_query) ? String.Empty : "?" + _query;
        set
        {
            if (!IsAbsolute)
            {
                return;
            }
            else if (String.IsNullOrEmpty(value))
            {
                _query = null;
            }
            else
            {
                _query = Encode(value.StartsWith('?') ? value[1..] : value, IsSpecial(_scheme) ? SpecialQuerySet : QuerySet);
            }

            _params?.Reset(_query);
        }
    }

    /// <summary>
    /// Gets the pairs of the query. The object stays the same; changing it rewrites the query.
    /// </summary>
    [DomName("searchParams")]
    [DomSameObject]
    public UrlSearchParams SearchParams => _params ??= new UrlSearchParams(this);

    /// <summary>
    /// Gets or sets the fragment with a leading "#", or the empty string if it is empty or
    /// missing. Setting the empty string removes it.
    /// </summary>
    [DomName("hash")]
    public String Hash
    {
        get => String.IsNullOrEmpty(_fragment) ? String.Empty : "#" + _fragment;
        set => Fragment = String.IsNullOrEmpty(value) ? null : value.StartsWith('#') ? value[1..] : value;
    }

    /// <summary>
    /// Gets or sets the fragment without "#", percent-encoded; null if there is none. Setting
    /// null removes it.
    /// </summary>
    public String? Fragment
    {
        get => _fragment;
        set
        {
            if (IsAbsolute)
            {
                _fragment = value is null ? null : Encode(value, FragmentSet);
            }
        }
    }

    internal String? Query => _query;

    Boolean IsAbsolute => !_invalid && !_relative;

    Boolean CanHaveCredentials => IsAbsolute && !String.IsNullOrEmpty(_host) && _scheme != "file";

    /// <summary>
    /// Gets the whole URL, as href does.
    /// </summary>
    /// <returns>The href.</returns>
    [DomName("toJSON")]
    public String ToJson() => Href;

    /// <summary>
    /// Gets the whole URL, as href does.
    /// </summary>
    /// <returns>The href.</returns>
    [DomName("toString")]
    public override String ToString() => Href;

    /// <summary>
    /// Checks whether both have the same href.
    /// </summary>
    /// <param name="other">The other Url.</param>
    /// <returns>True if the hrefs are equal.</returns>
    public Boolean Equals(Url? other) => other is not null && String.Equals(Href, other.Href, StringComparison.Ordinal);

    /// <inheritdoc />
    public override Boolean Equals(Object? obj) => Equals(obj as Url);

    /// <inheritdoc />
    public override Int32 GetHashCode() => Href.GetHashCode(StringComparison.Ordinal);

    /// <summary>
    /// Called when the searchParams change: the empty list removes the query.
    /// </summary>
    internal void SetQueryFromParams(String serialized) => _query = serialized.Length > 0 ? serialized : null;

    void Parse(String input, Url? baseUrl)
    {
        _raw = input;
        input = Clean(input);
        var schemeLength = SchemeLength(input);

        if (schemeLength > 0)
        {
            var scheme = input[..schemeLength].ToLowerInvariant();

            if (IsSpecial(scheme))
            {
                ParseSpecial(scheme + input[schemeLength..], null);
            }
            else
            {
                ParseOther(scheme, input[(schemeLength + 1)..]);
            }
        }
        else if (baseUrl is null || !baseUrl.IsAbsolute)
        {
            _raw = input;
            _relative = true;
        }
        else if (baseUrl._opaque)
        {
            // Only a fragment can be resolved against an opaque path.
            if (input.StartsWith('#'))
            {
                CopyFrom(baseUrl);
                _fragment = Encode(input[1..], FragmentSet);
            }
            else
            {
                _invalid = true;
            }
        }
        else if (!IsSpecial(baseUrl._scheme))
        {
            // Uri resolves the reference; the result is split again by the non-special rules.
            if (Uri.TryCreate(baseUrl.Href, UriKind.Absolute, out var baseUri) && Uri.TryCreate(baseUri, input, out var uri))
            {
                _raw = uri.AbsoluteUri;
                ParseOther(uri.Scheme, uri.AbsoluteUri[(uri.Scheme.Length + 1)..]);
            }
            else
            {
                _invalid = true;
            }
        }
        else
        {
            ParseSpecial(input, baseUrl);
        }
    }

    /// <summary>
    /// Parses with System.Uri: an absolute address or, with a base, a reference to resolve.
    /// Uri sees only the part before the query, with backslashes as slashes; the path, query
    /// and fragment are taken and encoded here, since Uri would decode and escape more than the
    /// standard.
    /// </summary>
    void ParseSpecial(String input, Url? baseUrl)
    {
        var hash = input.IndexOf('#');
        var fragment = hash < 0 ? null : input[(hash + 1)..];
        input = hash < 0 ? input : input[..hash];
        var question = input.IndexOf('?');
        var query = question < 0 ? null : input[(question + 1)..];
        input = (question < 0 ? input : input[..question]).Replace('\\', '/');
        Uri? uri = null;
        var valid = baseUrl is null
            ? Uri.TryCreate(input, UriKind.Absolute, out uri)
            : Uri.TryCreate(baseUrl.Href, UriKind.Absolute, out var baseUri) && Uri.TryCreate(baseUri, input, out uri);

        if (!valid || uri is null)
        {
            _invalid = true;
            return;
        }

        var info = uri.UserInfo;
        var colon = info.IndexOf(':');
        _scheme = uri.Scheme;
        _username = colon < 0 ? info : info[..colon];
        _password = colon < 0 ? String.Empty : info[(colon + 1)..];
        _host = GetHost(uri);
        _port = uri.IsDefaultPort || uri.Port < 0 ? String.Empty : uri.Port.ToString(CultureInfo.InvariantCulture);
        // The path as written: after the authority (which exactly "//" starts for file), else
        // the reference resolved against the base's path.
        var start = baseUrl is null ? input.IndexOf(':') + 1 : 0;
        var slashes = input.Length - start - input.AsSpan(start).TrimStart('/').Length;
        var path = "/" + input[(start + slashes)..];

        if (baseUrl is not null && slashes == 0)
        {
            path = baseUrl._path[..(input.Length > 0 ? baseUrl._path.LastIndexOf('/') + 1 : baseUrl._path.Length)] + input;
        }
        else if (slashes >= 2 || baseUrl is null && _scheme != "file")
        {
            var slash = input.IndexOf('/', start + (_scheme == "file" ? 2 : slashes));
            path = slash < 0 ? "/" : input[slash..];
        }

        _path = RemoveDotSegments(Encode(path, PathSet));
        // An empty reference keeps the base's query.
        _query = query is not null ? Encode(query, SpecialQuerySet) : uri.Query.Length > 0 ? uri.Query[1..] : null;
        _fragment = fragment is null ? null : Encode(fragment, FragmentSet);
    }

    /// <summary>
    /// Splits a URL of a non-special scheme: "//" starts an authority with an opaque host;
    /// otherwise a path not starting with "/" is opaque.
    /// </summary>
    void ParseOther(String scheme, String rest)
    {
        var hash = rest.IndexOf('#');
        var fragment = hash < 0 ? null : rest[(hash + 1)..];
        rest = hash < 0 ? rest : rest[..hash];
        var question = rest.IndexOf('?');
        var query = question < 0 ? null : rest[(question + 1)..];
        var path = question < 0 ? rest : rest[..question];
        _scheme = scheme;
        _query = query is null ? null : Encode(query, QuerySet);
        _fragment = fragment is null ? null : Encode(fragment, FragmentSet);

        if (path.StartsWith("//", StringComparison.Ordinal))
        {
            var slash = path.IndexOf('/', 2);
            var authority = slash < 0 ? path[2..] : path[2..slash];
            var at = authority.LastIndexOf('@');
            path = slash < 0 ? String.Empty : path[slash..];

            if (at >= 0)
            {
                var info = authority[..at];
                var colon = info.IndexOf(':');
                _username = Encode(colon < 0 ? info : info[..colon], UserInfoSet);
                _password = colon < 0 ? String.Empty : Encode(info[(colon + 1)..], UserInfoSet);
                authority = authority[(at + 1)..];
            }

            var portColon = PortColon(authority);
            var port = portColon < 0 ? String.Empty : authority[(portColon + 1)..];
            _host = portColon < 0 ? authority : authority[..portColon];

            if (_host.AsSpan().IndexOfAny(" <>^|@") >= 0 || port.Length > 0 &&
                (!Int32.TryParse(port, NumberStyles.None, CultureInfo.InvariantCulture, out var number) || number > 65535))
            {
                _invalid = true;
                return;
            }

            _host = Encode(_host, String.Empty);
            _port = port.Length > 0 ? Int32.Parse(port, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) : String.Empty;
            _path = RemoveDotSegments(Encode(path, PathSet));
        }
        else if (path.StartsWith('/'))
        {
            _path = RemoveDotSegments(Encode(path, PathSet));
        }
        else
        {
            _opaque = true;
            _path = Encode(path, String.Empty);
        }
    }

    /// <summary>
    /// Sets the host (and, for host, an explicit port) unless the value is no valid host.
    /// The value ends at the first "/", "?" or "#" (and "\" for special schemes).
    /// </summary>
    void SetHost(String value, Boolean withPort)
    {
        var special = IsSpecial(_scheme);
        var end = value.IndexOfAny(special ? ['/', '?', '#', '\\'] : ['/', '?', '#']);
        var text = end < 0 ? value : value[..end];
        var colon = PortColon(text);

        if (!IsAbsolute || _opaque || text.Contains('@') || colon >= 0 && !withPort || special && text.Length == 0)
        {
            return;
        }
        else if (!special)
        {
            var host = colon < 0 ? text : text[..colon];

            if (host.AsSpan().IndexOfAny(" <>^|") < 0)
            {
                _host = Encode(host, String.Empty);

                if (colon >= 0)
                {
                    Port = text[(colon + 1)..];
                }
            }
        }
        else if (Uri.TryCreate(_scheme + "://" + text + "/", UriKind.Absolute, out var uri))
        {
            _host = GetHost(uri);

            if (colon >= 0 && colon < text.Length - 1)
            {
                _port = uri.IsDefaultPort || uri.Port < 0 ? String.Empty : uri.Port.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    String Serialize()
    {
        if (!IsAbsolute)
        {
            return _raw;
        }

        var sb = new StringBuilder(_scheme).Append(':');

        if (_host is not null)
        {
            sb.Append("//");

            if (_username.Length > 0 || _password.Length > 0)
            {
                sb.Append(_username);

                if (_password.Length > 0)
                {
                    sb.Append(':').Append(_password);
                }

                sb.Append('@');
            }

            sb.Append(_host);

            if (_port.Length > 0)
            {
                sb.Append(':').Append(_port);
            }
        }
        else if (!_opaque && _path.StartsWith("//", StringComparison.Ordinal))
        {
            // Keeps a path such as "//x" from reading as an authority.
            sb.Append("/.");
        }

        sb.Append(_path);

        if (_query is not null)
        {
            sb.Append('?').Append(_query);
        }

        if (_fragment is not null)
        {
            sb.Append('#').Append(_fragment);
        }

        return sb.ToString();
    }

    void CopyFrom(Url other)
    {
        _raw = other._raw;
        _scheme = other._scheme;
        _username = other._username;
        _password = other._password;
        _host = other._host;
        _port = other._port;
        _path = other._path;
        _query = other._query;
        _fragment = other._fragment;
        _opaque = other._opaque;
        _invalid = other._invalid;
        _relative = other._relative;
    }

    static Boolean IsSpecial(String scheme) => SpecialSchemes.ContainsKey(scheme);

    static String DefaultPort(String scheme) =>
        SpecialSchemes.TryGetValue(scheme, out var port) && port >= 0 ? port.ToString(CultureInfo.InvariantCulture) : String.Empty;

    static String GetHost(Uri uri) => uri.HostNameType == UriHostNameType.IPv6 ? uri.Host : uri.IdnHost;

    /// <summary>
    /// Drops leading and trailing C0 controls and spaces, and all tabs and newlines.
    /// </summary>
    static String Clean(String input) =>
        input.Trim("\0\u0001\u0002\u0003\u0004\u0005\u0006\u0007\b\t\n\u000B\f\r\u000E\u000F\u0010\u0011\u0012\u0013\u0014\u0015\u0016\u0017\u0018\u0019\u001A\u001B\u001C\u001D\u001E\u001F ".ToCharArray())
            .Replace("\t", String.Empty).Replace("\n", String.Empty).Replace("\r", String.Empty);

    /// <summary>
    /// The length of a leading scheme (a letter, then letters, digits, "+", "-" or ".") that a
    /// colon ends; -1 if there is none.
    /// </summary>
    static Int32 SchemeLength(String input)
    {
        for (var i = 0; i < input.Length; i++)
        {
            var c = input[i];

            if (c == ':' && i > 0)
            {
                return i;
            }
            else if (!Char.IsAsciiLetter(c) && (i == 0 || !Char.IsAsciiDigit(c) && c is not '+' and not '-' and not '.'))
            {
                return -1;
            }
        }

        return -1;
    }

    /// <summary>
    /// The colon before the port, outside of an IPv6 address in brackets; -1 if there is none.
    /// </summary>
    static Int32 PortColon(String authority)
    {
        var bracket = authority.LastIndexOf(']');
        return authority.IndexOf(':', bracket < 0 ? 0 : bracket);
    }

    /// <summary>
    /// Percent-encodes (as UTF-8) the C0 controls, all above "~" and the characters of the set.
    /// </summary>
    static String Encode(String value, String set)
    {
        var sb = new StringBuilder(value.Length);
        Span<Byte> bytes = stackalloc Byte[4];

        foreach (var rune in value.EnumerateRunes())
        {
            if (rune.Value >= 0x20 && rune.Value < 0x7F && set.IndexOf((Char)rune.Value) < 0)
            {
                sb.Append((Char)rune.Value);
                continue;
            }

            var count = rune.EncodeToUtf8(bytes);

            for (var i = 0; i < count; i++)
            {
                sb.Append('%').Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// Resolves the "." and ".." segments (also as %2e) of a path starting with "/".
    /// </summary>
    static String RemoveDotSegments(String path)
    {
        if (!path.StartsWith('/'))
        {
            return path;
        }

        var segments = path.Split('/');
        var output = new List<String>();

        for (var i = 1; i < segments.Length; i++)
        {
            var segment = segments[i].Replace("%2e", ".", StringComparison.OrdinalIgnoreCase);
            var last = i == segments.Length - 1;

            if (segment == "..")
            {
                if (output.Count > 0)
                {
                    output.RemoveAt(output.Count - 1);
                }

                if (last)
                {
                    output.Add(String.Empty);
                }
            }
            else if (segment == ".")
            {
                if (last)
                {
                    output.Add(String.Empty);
                }
            }
            else
            {
                output.Add(segments[i]);
            }
        }

        return "/" + String.Join('/', output);
    }
}
