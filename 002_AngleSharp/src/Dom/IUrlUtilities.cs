namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// The parts of an address.
/// </summary>
[DomName("URLUtils")]
[DomNoInterfaceObject]
public interface IUrlUtilities
{
    /// <summary>
    /// Gets or sets the address.
    /// </summary>
    [DomName("href")]
    String Href { get; set; }

    /// <summary>
    /// Gets or sets the protocol.
    /// </summary>
    [DomName("protocol")]
    String Protocol { get; set; }

    /// <summary>
    /// Gets or sets the host.
    /// </summary>
    [DomName("host")]
    String Host { get; set; }

    /// <summary>
    /// Gets or sets the hostname.
    /// </summary>
    [DomName("hostname")]
    String HostName { get; set; }

    /// <summary>
    /// Gets or sets the port.
    /// </summary>
    [DomName("port")]
    String Port { get; set; }

    /// <summary>
    /// Gets or sets the pathname.
    /// </summary>
    [DomName("pathname")]
    String PathName { get; set; }

    /// <summary>
    /// Gets or sets the search.
    /// </summary>
    [DomName("search")]
    String Search { get; set; }

    /// <summary>
    /// Gets or sets the hash.
    /// </summary>
    [DomName("hash")]
    String Hash { get; set; }

    /// <summary>
    /// Gets or sets the username.
    /// </summary>
    [DomName("username")]
    String UserName { get; set; }

    /// <summary>
    /// Gets or sets the password.
    /// </summary>
    [DomName("password")]
    String Password { get; set; }

    /// <summary>
    /// Gets the origin.
    /// </summary>
    [DomName("origin")]
    String Origin { get; }
}
