/*
 * Tests the streams: transform and writable streams, compression, and text encoding and decoding,
 * all driven through the Pipe and ReadAll helpers. These helpers write chunks on one side while
 * collecting every chunk from the other until the reader reports done. Each await has a ten-second
 * timeout, so a stalled stream fails the test instead of hanging it. Byte outputs arrive as
 * ArraySegment chunks and are joined by Bytes.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Io.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class StreamTests
{
    [Fact]
    public async Task ATransformStreamPassesChunksThroughItsTransformer()
    {
        var upper = new TransformStream(new Transformer
        {
            Transform = (chunk, controller) =>
            {
                // Transform maps each chunk, and Flush runs when the writer closes, so "a" and
                // "bc" yield "A", "BC" and then "!".
                controller.Enqueue(((String)chunk).ToUpperInvariant());
                return Task.CompletedTask;
            },
            Flush = controller =>
            {
                controller.Enqueue("!");
                return Task.CompletedTask;
            },
        });

        Assert.Equal(new Object[] { "A", "BC", "!" }, await Pipe(upper.Writable, upper.Readable, "a", "bc"));
        // Without a transformer, chunks pass through unchanged, including values that are not
        // strings.
        var same = new TransformStream();
        Assert.Equal(new Object[] { 1, "x" }, await Pipe(same.Writable, same.Readable, 1, "x"));
    }

    [Fact]
    public async Task AWritableStreamRunsItsSinkOneWriteAtATimeUntilClosed()
    {
        var log = new List<String>();
        var stream = new TransformStream(new Transformer
        {
            Transform = async (chunk, _) =>
            {
                log.Add("start " + chunk);
                await Task.Delay(20);
                log.Add("end " + chunk);
            },
        });
        var reading = ReadAll(stream.Readable);
        var writer = stream.Writable.GetWriter();

        // Both writes are issued before either is awaited; the log shows the second transform
        // starts only after the first has finished.
        var writes = new[] { writer.Write(1), writer.Write(2) };
        var closing = writer.Close();
        await Task.WhenAll(writes.Append(closing)).WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal(new[] { "start 1", "end 1", "start 2", "end 2" }, log);
        // This transformer enqueues nothing, so the readable side closes empty.
        Assert.Empty(await reading.WaitAsync(TimeSpan.FromSeconds(10)));
        // Once closed, the writer rejects further writes and the writable refuses a second writer.
        await Assert.ThrowsAsync<InvalidOperationException>(() => writer.Write(3));
        Assert.Throws<InvalidOperationException>(() => stream.Writable.GetWriter());
    }

    [Fact]
    public async Task AWritableStreamFailsAfterAnAbortOrAnErrorOfItsSink()
    {
        var aborted = new TransformStream();
        var reading = ReadAll(aborted.Readable);
        var abortWriter = aborted.Writable.GetWriter();
        // Aborting with a reason errors the readable side, and the reason travels in the
        // exception's Data under AngleSharp.ScriptValue.
        await abortWriter.Abort("stop");
        var failing = new TransformStream(new Transformer { Transform = (_, _) => throw new FormatException("bad") });
        var failingReading = ReadAll(failing.Readable);
        var failWriter = failing.Writable.GetWriter();

        var stopped = await Assert.ThrowsAsync<InvalidOperationException>(() => reading.WaitAsync(TimeSpan.FromSeconds(10)));
        await Assert.ThrowsAsync<FormatException>(() => failWriter.Write("a"));
        // After the transform throws, the stream stays errored, so a later write fails with the
        // same exception type and DesiredSize becomes null.
        await Assert.ThrowsAsync<FormatException>(() => failWriter.Write("b"));

        Assert.Equal("stop", stopped.Data["AngleSharp.ScriptValue"]);
        await Assert.ThrowsAsync<InvalidOperationException>(() => abortWriter.Closed);
        await Assert.ThrowsAsync<FormatException>(() => failingReading.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Null(failWriter.DesiredSize);
    }

    [Theory]
    [InlineData("gzip")]
    [InlineData("deflate")]
    [InlineData("deflate-raw")]
    public async Task CompressionRoundTrips(String format)
    {
        var text = String.Concat(Enumerable.Repeat("round trip ", 50));
        var compression = new CompressionStream(format);
        var decompression = new DecompressionStream(format);

        // The input mixes a byte array and a one-byte ArraySegment holding 33, which decodes to
        // the trailing "!"; the compressed bytes are fed back split after the fifth byte, so
        // decompression must carry state across chunks.
        var compressed = Bytes(await Pipe(compression.Writable, compression.Readable, Encoding.UTF8.GetBytes(text), new ArraySegment<Byte>(new Byte[] { 33 })));
        var restored = Bytes(await Pipe(decompression.Writable, decompression.Readable, compressed.Take(5).ToArray(), compressed.Skip(5).ToArray()));

        Assert.True(compressed.Length < text.Length);
        Assert.Equal(text + "!", Encoding.UTF8.GetString(restored));
        // Format names match exactly, so upper-case GZIP is rejected.
        Assert.Throws<NotSupportedException>(() => new CompressionStream("GZIP"));
    }

    [Fact]
    public async Task TextStreamsRoundTripWithABomSplitOverTwoChunks()
    {
        var encoder = new TextEncoderStream();
        var decoder = new TextDecoderStream("UTF-8");

        // The surrogate pair is split over two writes, so the encoder must hold the high surrogate
        // until its low half arrives.
        var bytes = Bytes(await Pipe(encoder.Writable, encoder.Readable, "aé", "\uD83D", "\uDE00€"));
        // The UTF-8 byte order mark is split as EF, then BB BF, and the encoded text is cut after
        // two bytes, inside é. The decoder must drop the mark and rejoin the split character.
        var text = await Pipe(decoder.Writable, decoder.Readable, new Byte[] { 0xEF }, new Byte[] { 0xBB, 0xBF }.Concat(bytes.Take(2)).ToArray(), bytes.Skip(2).ToArray());

        Assert.Equal("aé😀€", String.Concat(text));
        // The encoding name is reported in lower case whatever case was passed.
        Assert.Equal("utf-8", decoder.Encoding);
    }

    [Fact]
    public async Task AFatalTextDecoderStreamRejectsBadBytes()
    {
        var fatal = new TextDecoderStream("utf-8", new TextDecoderOptions { Fatal = true });
        var lenient = new TextDecoderStream();

        await Assert.ThrowsAsync<DecoderFallbackException>(() => Pipe(fatal.Writable, fatal.Readable, new Byte[] { 0x61, 0xFF }));
        // The lenient decoder turns the invalid 0xFF into U+FFFD, while the fatal one throws.
        Assert.Equal("a\uFFFD", String.Concat(await Pipe(lenient.Writable, lenient.Readable, new Byte[] { 0x61, 0xFF })));
        Assert.Throws<NotSupportedException>(() => new TextDecoderStream("no-such-encoding"));
    }

    [Fact]
    public async Task AResponseReadsABlobStreamToItsEnd()
    {
        // Text reads the blob's stream through to its end and decodes it.
        Assert.Equal("abc", await new Response(new Blob(new Object[] { "abc" }, null).Stream()).Text().WaitAsync(TimeSpan.FromSeconds(10)));
    }

    [Fact]
    public async Task AnEmptyTextDecoderStreamClosesWithNoText()
    {
        var decoder = new TextDecoderStream();

        // Closing after no writes yields no chunks, not an empty string.
        Assert.Empty(await Pipe(decoder.Writable, decoder.Readable));
    }

    /// <summary>
    /// Reading starts before the first write, so chunks are consumed as they are produced; the
    /// collected list is awaited only after Close completes.
    /// </summary>
    private static async Task<List<Object?>> Pipe(WritableStream writable, ReadableStream readable, params Object[] chunks)
    {
        var reading = ReadAll(readable);
        var writer = writable.GetWriter();

        foreach (var chunk in chunks)
        {
            await writer.Write(chunk).WaitAsync(TimeSpan.FromSeconds(10));
        }

        await writer.Close().WaitAsync(TimeSpan.FromSeconds(10));
        return await reading.WaitAsync(TimeSpan.FromSeconds(10));
    }

    private static async Task<List<Object?>> ReadAll(ReadableStream stream)
    {
        var reader = stream.GetReader();
        var chunks = new List<Object?>();

        // Reading stops at the result that reports Done, and that result's value is not added.
        for (var result = await reader.Read(); !result.Done; result = await reader.Read())
        {
            chunks.Add(result.Value);
        }

        return chunks;
    }

    /// <summary>
    /// Every chunk must be an ArraySegment of bytes, or the cast throws; the segments are
    /// concatenated in order.
    /// </summary>
    private static Byte[] Bytes(List<Object?> chunks) =>
        chunks.SelectMany(m => ((ArraySegment<Byte>)m!).ToArray()).ToArray();
}
