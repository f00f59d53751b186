/*
 * Checks URL parsing: the scheme and host are lowercased, dot segments are removed and spaces are
 * percent-encoded. It also covers default ports, about and blob origins, invalid ports and
 * relative input. Resolution against a base must agree for both constructors. Setters must ignore
 * invalid values, Search and the SearchParams object must stay in step in both directions, and
 * UrlSearchParams must parse, sort, set and serialize as expected.
 */
namespace AngleSharp.Tests;

using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using Xunit;

public class UrlTests
{
    [Fact]
    public void ParsesAFullUrlIntoItsParts()
    {
        // Worked path: "/a/./b/../c d" loses "." to give "/a/b/../c d", then ".." removes b to
        // give "/a/c d", and the space is encoded as "%20".
        var url = new Url("HTTPS://user:pw@Example.COM:8080/a/./b/../c d?x=1#top");
        Assert.Equal(("https:", "user", "pw", "example.com:8080", "example.com", "8080", "/a/c%20d", "?x=1", "#top"),
            (url.Protocol, url.UserName, url.Password, url.Host, url.HostName, url.Port, url.PathName, url.Search, url.Hash));
        Assert.Equal("https://example.com:8080", url.Origin);
        Assert.Equal("https://user:pw@example.com:8080/a/c%20d?x=1#top", url.Href);
        // 80 is the default port for http, so Port is empty.
        Assert.Equal("", new Url("http://a.com:80/").Port);
        // For about:blank, Data is the part after the scheme, and the opaque origin is written as
        // "null".
        Assert.Equal(("blank", "null"), (new Url("about:blank").Data, new Url("about:blank").Origin));
        // A blob URL takes its origin from the URL it wraps.
        Assert.Equal("https://a.com", new Url("blob:https://a.com/id").Origin);
        Assert.True(new Url("a/b").IsRelative);
        // 99999 is above the largest port, 65535.
        Assert.True(new Url("http://a.com:99999/").IsInvalid);
        Assert.Throws<ArgumentException>(() => new Url("a/b", null));
    }

    /// <summary>
    /// Worked cases follow. "../d" against "/a/b/c" goes from directory "/a/b/" up to "/a/d". "//"
    /// keeps only the base scheme, and "#f" keeps the base path and query. Backslashes count as
    /// slashes in the path but stay as they are in the query. A fragment can still be added to
    /// about:blank, and an absolute mailto ignores the base.
    /// </summary>
    [Theory]
    [InlineData("../d?q", "http://h.com/a/b/c", "http://h.com/a/d?q")]
    [InlineData("//o.org/x", "https://h.com/a", "https://o.org/x")]
    [InlineData("#f", "http://h.com/a?q#g", "http://h.com/a?q#f")]
    [InlineData("./", "http://h.com/js/sw.js", "http://h.com/js/")]
    [InlineData("https:\\\\o.org\\x?a\\b", "http://h.com/", "https://o.org/x?a\\b")]
    [InlineData("#x", "about:blank", "about:blank#x")]
    [InlineData("mailto:a@b.c", "http://h.com/", "mailto:a@b.c")]
    public void ResolvesAgainstABase(String relative, String baseAddress, String expected)
    {
        // Both ways of giving a base must give the same result.
        Assert.Equal(expected, new Url(new Url(baseAddress), relative).Href);
        Assert.Equal(expected, new Url(relative, baseAddress).Href);
    }

    [Fact]
    public void SettersValidateAndNormalize()
    {
        // Protocol is given without a colon, and 443 is dropped from Href as the https default.
        // "p/../q r" is rooted, then reduced and encoded to "/q%20r".
        var url = new Url("http://a.com/x")
        {
            Protocol = "https",
            HostName = "b.org",
            Port = "443",
            PathName = "p/../q r",
            Hash = "h",
        };
        Assert.Equal("https://b.org/q%20r#h", url.Href);
        // Each assignment is invalid and must be ignored: a non-special scheme cannot replace
        // https, the port is out of range, and a host name may not carry a port.
        url.Protocol = "foo";
        url.Port = "99999";
        url.HostName = "c.org:1";
        Assert.Equal("https://b.org/q%20r#h", url.Href);
        // Fragment = null removes the hash, and the Host setter sets both the name and the port.
        Assert.Equal("https://u@b.org:8080/q%20r", new Url(url) { Fragment = null, UserName = "u", Host = "b.org:8080" }.Href);
    }

    [Fact]
    public void SearchAndSearchParamsStayInStep()
    {
        // "+" decodes to a space when read through SearchParams.
        var url = new Url("http://h.com/?a=1&b=x+y");
        var query = url.SearchParams;
        Assert.Equal("x y", query.Get("b"));
        // The value is form-encoded: é becomes its UTF-8 bytes, the space becomes "+" and "&"
        // becomes "%26". The existing pairs are rewritten unchanged.
        query.Append("c", "é &");
        Assert.Equal("?a=1&b=x+y&c=%C3%A9+%26", url.Search);
        // Assigning Search refills the same SearchParams object rather than making a new one.
        url.Search = "?z=2";
        Assert.Same(query, url.SearchParams);
        Assert.Equal((false, "2"), (query.Has("a"), query.Get("z")));
        // Deleting the last pair leaves the query empty, so Href has no "?".
        query.Delete("z");
        Assert.Equal("http://h.com/", url.Href);
        // Assigning Href also reparses the query into the same object.
        url.Href = "http://h.com/?k=v";
        Assert.Equal("v", query.Get("k"));
    }

    [Fact]
    public void SearchParamsParseSortSetAndSerialize()
    {
        // "%zz" is not a valid escape and is kept literally, while d decodes to €. The empty
        // segment between "&&" is skipped, "e" without "=" gets an empty value, and a missing name
        // gives null.
        var query = new UrlSearchParams("?b=2&a=1&b=3&c=%zz&d=%E2%82%AC&&e");
        Assert.Equal(["2", "3"], query.GetAll("b"));
        Assert.Equal(("%zz", "€", "", null), (query.Get("c"), query.Get("d"), query.Get("e"), query.Get("x")));
        // Sorting by name keeps b=2 before b=3. On output the literal "%" is encoded as "%25".
        query.Sort();
        Assert.Equal("a=1&b=2&b=3&c=%25zz&d=%E2%82%AC&e=", query.ToString());
        // Set replaces the first b in its place and removes the other b. "*-._" stay as they are,
        // while "~" becomes "%7E" and the space becomes "+". Setting a new name appends it.
        query.Set("b", "*-._~ ");
        query.Set("f", "1");
        Assert.Equal("a=1&b=*-._%7E+&c=%25zz&d=%E2%82%AC&e=&f=1", query.ToString());
        var seen = new List<String>();
        // The callback receives the value before the name, in list order.
        query.ForEach((value, name, owner) => seen.Add(name + "=" + value));
        Assert.Equal("a=1", seen[0]);
    }
}
