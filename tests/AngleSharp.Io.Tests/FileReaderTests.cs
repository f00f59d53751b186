namespace AngleSharp.Io.Tests;

using AngleSharp.Io.Dom;
using System;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class FileReaderTests
{
    [Theory]
    [InlineData("text/plain; charset=\"latin1\"", null)]
    [InlineData("text/plain", " ISO-8859-1 ")]
    public async Task ReadAsTextDecodesWithTheLabelOrTheCharsetOfTheType(String type, String? label)
    {
        var reader = new FileReader(new BrowsingContext().Window);
        var done = new TaskCompletionSource<Object>();
        reader.Ended += (_, _) => done.SetResult(reader.Result);

        reader.ReadAsText(new InputFile("a.txt", type, new Byte[] { 0x63, 0x61, 0x66, 0xE9, 0x80 }), label!);

        Assert.Equal("café€", await done.Task.WaitAsync(TimeSpan.FromSeconds(10)));
    }
}
