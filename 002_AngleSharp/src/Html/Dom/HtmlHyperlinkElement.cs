/*
 * Supplies the members shared by hyperlink elements: plain attribute properties, token lists over
 * the ping and rel attributes, and the parts of the href address. Every part getter goes through
 * Address, which parses href against BaseUri again on each read. Address yields null for a missing
 * or invalid href, so the parts then fall back to empty strings, or a colon for Protocol. Each
 * part setter goes through Change, which edits the parsed Url and writes its full Href back into
 * the attribute.
 */
namespace AngleSharp.Html.Dom;

using AngleSharp.Dom;
using System;

/// <summary>
/// The base of the a and area elements: the link attributes and the parts of the href address,
/// resolved against the base address; setting a part writes the changed address back.
/// </summary>
abstract class HtmlHyperlinkElement(Document owner, String localName, String? prefix, NodeFlags flags)
    : HtmlElement(owner, localName, prefix, flags), IUrlUtilities
{
    /// <summary>
    /// Created on first read and then kept, so repeated reads return the same list object over the
    /// attribute.
    /// </summary>
    private TokenList? _ping;
    private TokenList? _relList;

    public String? Target { get => GetString("target"); set => SetString("target", value); }
    public String? Download { get => GetString("download"); set => SetString("download", value); }
    public ISettableTokenList Ping => _ping ??= new TokenList(this, "ping");
    public String? Relation { get => GetString("rel"); set => SetString("rel", value); }
    public ITokenList RelationList => _relList ??= new TokenList(this, "rel");
    public String? TargetLanguage { get => GetString("hreflang"); set => SetString("hreflang", value); }
    public String? Type { get => GetString("type"); set => SetString("type", value); }

    /// <summary>
    /// With no usable address this returns the raw attribute text instead of a resolved address.
    /// The setter writes the attribute verbatim, unlike the part setters.
    /// </summary>
    public String Href { get => Address?.Href ?? GetString("href"); set => SetAttribute("href", value); }
    /// <summary>
    /// Unlike the other parts, an unusable address reports a lone colon here rather than an empty
    /// string.
    /// </summary>
    public String Protocol { get => Address?.Protocol ?? ":"; set => Change(m => m.Protocol = value); }
    public String Host { get => Address?.Host ?? String.Empty; set => Change(m => m.Host = value); }
    public String HostName { get => Address?.HostName ?? String.Empty; set => Change(m => m.HostName = value); }
    public String Port { get => Address?.Port ?? String.Empty; set => Change(m => m.Port = value); }
    public String PathName { get => Address?.PathName ?? String.Empty; set => Change(m => m.PathName = value); }
    public String Search { get => Address?.Search ?? String.Empty; set => Change(m => m.Search = value); }
    public String Hash { get => Address?.Hash ?? String.Empty; set => Change(m => m.Hash = value); }
    public String UserName { get => Address?.UserName ?? String.Empty; set => Change(m => m.UserName = value); }
    public String Password { get => Address?.Password ?? String.Empty; set => Change(m => m.Password = value); }
    public String Origin => Address?.Origin ?? String.Empty;

    /// <summary>
    /// Rebuilt on every access and never cached, so each part always reflects the current href and
    /// BaseUri.
    /// </summary>
    private Url? Address => GetAttribute("href") is { } href && new Url(new Url(BaseUri), href) is { IsInvalid: false } url ? url : null;

    /// <summary>
    /// Address builds a fresh Url on each read, so the change is applied to one local copy and then
    /// written back. When href is missing or invalid, setting a part does nothing.
    /// </summary>
    private void Change(Action<Url> change)
    {
        if (Address is { } url)
        {
            change(url);
            SetAttribute("href", url.Href);
        }
    }
}
