/*
 * Checks that FormData converts to a data set whose multipart body uses the set's boundary and
 * escapes field names.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Io.Dom;
using System.IO;
using Xunit;

public class FormDataSetTests
{
    [Fact]
    public void FormDataIsWrittenAsMultipartWithItsBoundary()
    {
        var data = new FormData();
        data.Append("a", "1");
        // The quotes in the name must become %22, and the lone newline in the value becomes CRLF.
        data.Append("say \"hi\"", "line\nbreak");
        var set = data.ToDataSet();

        var body = new StreamReader(set.AsMultipart()).ReadToEnd();

        // Each part opens with two dashes before the boundary, and the closing delimiter adds two
        // more.
        var b = "--" + set.Boundary;
        Assert.Equal(
            b + "\r\nContent-Disposition: form-data; name=\"a\"\r\n\r\n1\r\n" +
            b + "\r\nContent-Disposition: form-data; name=\"say %22hi%22\"\r\n\r\nline\r\nbreak\r\n" +
            b + "--\r\n", body);
    }
}
