/*
 * Tests for fetch-style types: header lists that fold name case and join repeated values, request
 * and response bodies that can be read only once, blobs built from strings, bytes and other blobs,
 * and form data gathered from a form's controls. Each test builds its objects directly and checks
 * them through their public members.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Html.Dom;
using AngleSharp.Io.Dom;
using System;
using System.Threading.Tasks;
using Xunit;

public class FetchTypesTests
{
    [Fact]
    public void HeadersIgnoreTheCaseOfNamesAndCombineValues()
    {
        // The two entries differ only in case, so they merge into one "x-a" entry whose values are
        // joined with ", " to give "1, 2".
        var headers = new Headers(new[] { new[] { "X-A", "1" }, new[] { "x-a", "2" } });
        headers.Append("Accept", "text/html");
        // Set replaces the value appended under "Accept" even though the case differs, while
        // deleting the absent "x-b" changes nothing.
        headers.Set("ACCEPT", "*/*");
        headers.Delete("x-b");

        // Entries are returned with lowercased names, ordered so that "accept" comes before "x-a".
        Assert.Equal(new[] { new[] { "accept", "*/*" }, new[] { "x-a", "1, 2" } }, headers.Entries());
        Assert.True(headers.Has("X-a"));
    }

    [Fact]
    public async Task ABodyIsReadOnce()
    {
        var window = new BrowsingContext().Window;
        // The string body supplies a "text/plain;charset=UTF-8" content type, and the method "put"
        // is uppercased to "PUT".
        var request = new FetchRequest(window, "http://127.0.0.1/", new FetchOptions { Method = "put", Body = "hi" });
        // Building a request from another one takes over its body, which marks the first request
        // as used, so cloning that request afterwards throws.
        var copy = new FetchRequest(window, request);
        var response = new Response("héllo", new ResponseInit { Status = 201 });
        // The parts "a" and byte 98 join into the bytes 97, 98, and the type "Text/Plain" is
        // lowercased.
        var streamed = new Response(new Blob(new Object[] { "a", new Byte[] { 98 } }, new BlobPropertyBag { Type = "Text/Plain" }));
        // Taking a reader counts as using the body, so a later Text call throws.
        var reader = streamed.Body.GetReader();
        var early = new Response("abc");
        // Only reading the Body property does not consume it, so the clone and the original can
        // each still read "abc".
        _ = early.Body;
        var clone = early.Clone();

        Assert.Equal(("PUT", "text/plain;charset=UTF-8"), (copy.Method, copy.Headers.Get("content-type")));
        Assert.Equal("hi", await copy.Text());
        Assert.True(request.IsBodyUsed);
        Assert.Throws<InvalidOperationException>(() => request.Clone());
        Assert.Equal((201, "héllo"), (response.Status, await response.Text()));
        await Assert.ThrowsAsync<InvalidOperationException>(() => response.ArrayBuffer());
        Assert.Equal("text/plain", streamed.Headers.Get("Content-Type"));
        Assert.Equal(new Byte[] { 97, 98 }, ((ArraySegment<Byte>)(await reader.Read()).Value!).ToArray());
        Assert.True(streamed.IsBodyUsed);
        await Assert.ThrowsAsync<InvalidOperationException>(() => streamed.Text());
        // A body paired with the default method is rejected.
        Assert.Throws<InvalidOperationException>(() => new FetchRequest(window, "http://127.0.0.1/", new FetchOptions { Body = "x" }));
        Assert.Equal("abc", await clone.Text());
        Assert.Equal(new Byte[] { 97, 98, 99 }, ((ArraySegment<Byte>)(await early.Body.GetReader().Read()).Value!).ToArray());
    }

    [Fact]
    public async Task ARequestBodyReadsAsTextWithoutALeadingByteOrderMark()
    {
        // The first three bytes are a UTF-8 byte order mark, which Text drops, leaving "A".
        var request = new FetchRequest(new BrowsingContext().Window, "http://127.0.0.1/", new FetchOptions { Method = "post", Body = new Byte[] { 0xEF, 0xBB, 0xBF, 65 } });

        Assert.Equal("A", await request.Text());
    }

    [Fact]
    public async Task ABlobGivesItsBytesAsTextBytesOrAStream()
    {
        // "hé" encodes as three UTF-8 bytes (104, 0xC3, 0xA9), and the nested blob adds 33, giving
        // a length of 4.
        var blob = new Blob(new Object[] { "hé", new Blob(new Byte[] { 33 }, "") }, new BlobPropertyBag { Type = "Text/Plain" });
        // A negative start counts from the end, so Slice(-2) keeps bytes 0xA9 and 33, which arrive
        // as one chunk before Done.
        var reader = ((Blob)blob.Slice(-2)).Stream().GetReader();

        Assert.Equal(("text/plain", 4, "hé!"), (blob.Type, blob.Length, await blob.Text()));
        Assert.Equal(new Byte[] { 104, 0xC3, 0xA9, 33 }, await blob.ArrayBuffer());
        Assert.Equal(new Byte[] { 0xA9, 33 }, ((ArraySegment<Byte>)(await reader.Read()).Value!).ToArray());
        Assert.True((await reader.Read()).Done);
    }

    [Fact]
    public void FormDataTakesTheNamedEnabledControlsOfAForm()
    {
        var document = new BrowsingContext().Window.Document;
        var form = (IHtmlFormElement)document.CreateElement("form");
        // Appends an element to the form and sets each "name=value" word as an attribute, where a
        // bare word such as "checked" gets an empty value.
        IHtmlElement Add(String tag, String attributes)
        {
            var element = (IHtmlElement)form.AppendChild(document.CreateElement(tag));

            foreach (var pair in attributes.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split('=');
                element.SetAttribute(parts[0], parts.Length > 1 ? parts[1] : "");
            }

            return element;
        }
        Add("input", "name=a value=1");
        Add("input", "name=b type=checkbox checked");
        Add("input", "name=c type=checkbox value=x");
        Add("input", "name=d value=2 disabled");
        Add("input", "value=3");
        Add("input", "name=e type=submit value=go");
        var select = Add("select", "name=s multiple");
        select.AppendChild(document.CreateElement("option")).TextContent = "o1";
        ((IHtmlOptionElement)select.AppendChild(document.CreateElement("option"))).IsSelected = true;
        ((IHtmlTextAreaElement)Add("textarea", "name=t")).Value = "text";

        // Only named, enabled, successful controls count: the unchecked box, the disabled input,
        // the unnamed input and the submit button are skipped.
        var data = new FormData(form);

        Assert.Equal(new[] { new[] { "a", "1" }, new[] { "b", "on" }, new[] { "s", "" }, new[] { "t", "text" } }, data.Entries());
    }
}
