/*
 * Drives FileReader through the helpers Read and Record. Read waits for loadend and returns the
 * result. Record subscribes to every progress event and logs type, loaded and total, plus the
 * ready state on load. Tests cover text decoding by label or type charset, data URLs, bytes and
 * binary strings, the order of events, abort during and after a read, and a read started from a
 * load handler.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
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

        // The null label is passed as is for the first case.
        var text = await Read(reader, () => reader.ReadAsText(new InputFile("a.txt", type, new Byte[] { 0x63, 0x61, 0x66, 0xE9, 0x80 }), label!));

        // Under the Encoding standard both "latin1" and "ISO-8859-1" name the same encoding, so
        // both cases must give the same text.
        Assert.Equal("café€", text);
    }

    [Fact]
    public async Task ReadsABlobOrAFileAsDataUrlBytesOrBinaryString()
    {
        var reader = new FileReader(new BrowsingContext().Window);
        // "hi" plus one raw byte makes a 3-byte blob typed text/plain.
        var blob = new Blob(new Object[] { "hi", new Byte[] { 0xFF } }, new BlobPropertyBag { Type = "text/plain" });
        // Slice(1, -1) on 3 bytes runs from 1 to 3 - 1 = 2, keeping only the 'i'; a file built
        // without a type reports an empty type.
        var file = new WebFile(new Object[] { blob.Slice(1, -1) }, "a.bin");

        // The data URL carries the blob's type followed by its bytes in base64.
        Assert.Equal("data:text/plain;base64,aGn/", await Read(reader, () => reader.ReadAsDataUrl(blob)));
        Assert.Equal(new Byte[] { 0x69 }, await Read(reader, () => reader.ReadAsArrayBuffer(file)));
        Assert.Equal("hi\u00FF", await Read(reader, () => reader.ReadAsBinaryString(blob)));
        Assert.Equal(("a.bin", "", 1), (file.Name, file.Type, file.Length));
    }

    [Fact]
    public async Task AReadFiresLoadstartProgressLoadAndLoadendInOrder()
    {
        var reader = new FileReader(new BrowsingContext().Window);
        var events = Record(reader);

        await Read(reader, () => reader.ReadAsText(new Blob(new Object[] { "abc" })));

        // Loadstart reports 0 of 3 bytes, and by the time load fires the ready state is already
        // Done.
        Assert.Equal(new[] { "loadstart 0/3", "progress 3/3", "load 3/3 Done", "loadend 3/3" }, events);
    }

    [Fact]
    public async Task AbortEndsARunningReadAndASecondReadWhileLoadingFails()
    {
        var reader = new FileReader(new BrowsingContext().Window);
        var events = Record(reader);
        var started = new TaskCompletionSource();
        using var release = new ManualResetEventSlim();
        // The Started handler signals the test and then blocks, which holds the reader in the
        // loading state while the test acts.
        reader.Started += (_, _) =>
        {
            started.SetResult();
            release.Wait(TimeSpan.FromSeconds(10));
        };

        reader.ReadAsText(new Blob(new Object[] { "abc" }));
        await started.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // A second read while loading throws InvalidStateError and records no events.
        var error = Assert.Throws<DomException>(() => reader.ReadAsArrayBuffer(new Blob(new Object[] { "x" })));
        // Aborting mid-read fires abort and loadend with 0/0, and no load event follows.
        reader.Abort();
        // Releasing lets the blocked read continue; the event list shows nothing more is reported
        // for it.
        release.Set();

        Assert.Equal("InvalidStateError", error.Name);
        Assert.Equal(new[] { "loadstart 0/3", "abort 0/0", "loadend 0/0" }, events);
        // After the abort the reader is Done with a null result.
        Assert.Equal((FileReaderState.Done, null), (reader.ReadyState, reader.Result));
    }

    [Fact]
    public async Task ALoadendReachesTheReaderOnlyWhenNotLoadingAndAbortWhenDoneClearsTheResult()
    {
        var reader = new FileReader(new BrowsingContext(new ScriptEventLoop()).Window);
        var events = Record(reader);
        // Asynchronous continuations keep the test from resuming inline on the thread that fires
        // loadend.
        var second = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        // The first load starts a second read from inside its handler; checking for "abc" keeps
        // the second load from starting a third read.
        reader.Loaded += (_, _) =>
        {
            if (reader.Result is "abc")
                reader.ReadAsText(new Blob(new Object[] { "de" }));
        };
        // Only the second read's loadend arrives, because the reader is loading again when the
        // first one would fire.
        reader.Ended += (_, _) => second.TrySetResult();

        reader.ReadAsText(new Blob(new Object[] { "abc" }));
        await second.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // Aborting a finished reader clears the result without recording any abort or loadend
        // event.
        reader.Abort();

        Assert.Equal(new[] { "loadstart 0/3", "progress 3/3", "load 3/3 Done", "loadstart 0/2", "progress 2/2", "load 2/2 Done", "loadend 2/2" }, events);
        Assert.Equal((FileReaderState.Done, null), (reader.ReadyState, reader.Result));
    }

    /// <summary>
    /// Subscribes to Ended before starting, so a fast read cannot finish unseen, then returns the
    /// result captured at loadend, waiting at most 10 seconds.
    /// </summary>
    private static async Task<Object> Read(FileReader reader, Action start)
    {
        var done = new TaskCompletionSource<Object>();
        DomEventHandler ended = (_, _) => done.SetResult(reader.Result);
        reader.Ended += ended;
        start();
        var result = await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // Unsubscribing matters because the next read on this reader would otherwise call
        // SetResult on this completed source and throw.
        reader.Ended -= ended;
        return result;
    }

    /// <summary>
    /// Logs each progress event as "type loaded/total", adding the ready state for load, into a
    /// list the test compares later.
    /// </summary>
    private static List<String> Record(FileReader reader)
    {
        var events = new List<String>();
        DomEventHandler record = (_, ev) =>
        {
            var progress = (ProgressEvent)ev;
            var state = progress.Type == "load" ? " " + reader.ReadyState : "";

            // Handlers can run on a thread other than the test's, as the blocking Started handler
            // shows, so additions are locked.
            lock (events)
            {
                events.Add($"{progress.Type} {progress.Loaded}/{progress.Total}{state}");
            }
        };
        reader.Started += record;
        reader.Progressed += record;
        reader.Loaded += record;
        reader.Aborted += record;
        reader.Failed += record;
        reader.Ended += record;
        return events;
    }
}
