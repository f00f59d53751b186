/*
 * Tests the lock manager from Navigator.Locks(): exclusive requests queue later ones, shared
 * requests are granted together, IfAvailable gives the callback null, Steal takes a held lock, and
 * an aborted signal drops a pending request. Secure makes a window whose document has the given
 * address, because the manager exists only for some addresses.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class WebLockTests
{
    [Fact]
    public async Task AnExclusiveLockQueuesOthersSharedLocksShareAndIfAvailableGivesNull()
    {
        var locks = Secure("https://locks.test/").Navigator.Locks()!;
        var release = new TaskCompletionSource<Object?>();
        // The lock stays held until the task returned by the callback completes, so this exclusive
        // lock blocks every later request until release is set.
        var first = locks.Request("file", _ => release.Task);
        var shared = new[] { 1, 2 }.Select(n => locks.Request("file", new LockOptions { Mode = "shared" }, l => Task.FromResult<Object?>($"{l!.Mode} {n}"))).ToArray();
        // With IfAvailable and the lock taken, the callback runs at once with a null lock, so busy
        // is null and nothing is queued.
        var busy = await locks.Request("file", new LockOptions { IfAvailable = true }, l => Task.FromResult<Object?>(l));
        var snapshot = await locks.Query();

        Assert.Null(busy);
        Assert.Equal(new[] { "file exclusive" }, snapshot.Held.Select(m => $"{m.Name} {m.Mode}"));
        Assert.Equal(new[] { "file shared", "file shared" }, snapshot.Pending.Select(m => $"{m.Name} {m.Mode}"));

        // Completing the first callback frees the lock, and both queued shared requests are
        // granted together, in the order they were made.
        release.SetResult("done");

        Assert.Equal("done", await first);
        Assert.Equal(new Object?[] { "shared 1", "shared 2" }, await Task.WhenAll(shared));
        Assert.Empty((await locks.Query()).Held);
    }

    [Fact]
    public async Task StealTakesAHeldLockAndAnAbortedSignalDropsAPendingRequest()
    {
        var locks = Secure("https://locks.test/").Navigator.Locks()!;
        var held = locks.Request("steal", _ => new TaskCompletionSource<Object?>().Task);
        var controller = new AbortController();
        var pending = locks.Request("steal", new LockOptions { Signal = controller.Signal }, _ => Task.FromResult<Object?>("granted"));

        // The abort comes before the steal, so the pending request is rejected with AbortError
        // rather than granted after the stolen lock ends.
        controller.Abort();
        var stolen = await locks.Request("steal", new LockOptions { Steal = true }, l => Task.FromResult<Object?>(l!.Name));

        Assert.Equal("AbortError", (await Assert.ThrowsAsync<DomException>(() => pending)).Name);
        Assert.Equal("steal", stolen);
        // Steal and IfAvailable together are refused with NotSupportedError.
        Assert.Equal("NotSupportedError", (await Assert.ThrowsAsync<DomException>(() => locks.Request("steal", new LockOptions { Steal = true, IfAvailable = true }, _ => Task.FromResult<Object?>(null)))).Name);
        Assert.Null(Secure("about:blank").Navigator.Locks());
    }

    internal static Window Secure(String address, params Object[] services)
    {
        var window = new BrowsingContext(services).Window;
        window.Document.DocumentUri = address;
        return window;
    }
}
