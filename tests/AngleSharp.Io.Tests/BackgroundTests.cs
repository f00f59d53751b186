/*
 * Checks push messages and background sync for service worker registrations, using stub push and
 * sync platforms that record what they are asked to do. For push, a registration's PushManager
 * subscribes with an application server key and returns the same subscription for an equal key.
 * Messages are delivered through the registry by endpoint, and unsubscribing stops delivery. For
 * sync, tags are registered through Sync or PeriodicSync, and the recording platform fires them
 * and logs each schedule, dispatch and cancel in order. Register builds a registry with the given
 * platforms and registers a worker at the given scope.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Io.PermissionsApi;
using AngleSharp.Io.PushApi;
using AngleSharp.Io.ServiceWorkerApi;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xunit;

public class BackgroundTests
{
    [Fact]
    public async Task PushSubscribesOnceDeliversToTheWorkerAndUnsubscribes()
    {
        var pushed = new List<String>();
        // The push platform's dispatch records the decoded text of each message delivered to the
        // worker.
        var registry = new ServiceWorkerRegistry(new ServiceWorkerPlatform()) { PushPlatform = new PushPlatform { Dispatch = (_, data) => { pushed.Add(data.Text()); return Task.CompletedTask; } } };
        var registration = await registry.RegisterAsync(new Url("https://a.test/sw.js"), new Url("https://a.test/"));
        var manager = registration.PushManager;
        // A 65-byte key is used as the valid server key. A 64-byte key is refused below.
        var key = new Byte[65];
        key[0] = 4;

        Assert.Null(await manager.GetSubscription());
        // The key can also be given as base64url text, so + and / are replaced. The byte form in
        // the next call is the same key, so the existing subscription comes back.
        var subscription = await manager.Subscribe(new PushSubscriptionOptionsInit { UserVisibleOnly = true, ApplicationServerKey = Convert.ToBase64String(key).Replace('+', '-').Replace('/', '_') });
        Assert.Same(subscription, await manager.Subscribe(new PushSubscriptionOptionsInit { UserVisibleOnly = true, ApplicationServerKey = key }));
        Assert.Same(subscription, await manager.GetSubscription());
        // Delivery succeeds only for the endpoint of a live subscription. Any other endpoint gives
        // false.
        Assert.True(await registry.DeliverPushAsync(subscription.Endpoint, Encoding.UTF8.GetBytes("hello")));
        Assert.False(await registry.DeliverPushAsync("https://push.invalid/other", Array.Empty<Byte>()));
        // The subscription's own p256dh key is 65 bytes, which is 87 base64url characters without
        // padding (65 × 4 / 3 rounded up).
        Assert.Matches("^[A-Za-z0-9_-]{87}$", (String)((IDictionary<String, Object?>)subscription.ToJson()["keys"]!)["p256dh"]!);
        Assert.True(await subscription.Unsubscribe());
        // A second unsubscribe finds nothing to remove and gives false.
        Assert.False(await subscription.Unsubscribe());
        Assert.Null(await manager.GetSubscription());
        // After unsubscribing, delivery to the old endpoint fails, so only hello was ever
        // dispatched.
        Assert.False(await registry.DeliverPushAsync(subscription.Endpoint, Array.Empty<Byte>()));
        Assert.Equal(new[] { "hello" }, pushed);
    }

    [Fact]
    public async Task PushRefusesAKeyThatIsNoP256PointAndAnotherKeyWhileSubscribed()
    {
        var manager = (await Register(push: new PushPlatform())).PushManager;
        var key = new Byte[65];
        key[0] = 4;
        await manager.Subscribe(new PushSubscriptionOptionsInit { ApplicationServerKey = key });
        // Changing one byte makes this a different key from the one the active subscription used.
        key[1] = 1;

        // A key of the wrong size gives InvalidAccessError, text that is not base64url gives
        // InvalidCharacterError, and a different key while subscribed gives InvalidStateError.
        Assert.Equal("InvalidAccessError", (await Assert.ThrowsAsync<DomException>(() => manager.Subscribe(new PushSubscriptionOptionsInit { ApplicationServerKey = new Byte[64] }))).Name);
        Assert.Equal("InvalidCharacterError", (await Assert.ThrowsAsync<DomException>(() => manager.Subscribe(new PushSubscriptionOptionsInit { ApplicationServerKey = "a+b" }))).Name);
        Assert.Equal("InvalidStateError", (await Assert.ThrowsAsync<DomException>(() => manager.Subscribe(new PushSubscriptionOptionsInit { ApplicationServerKey = key }))).Name);
    }

    [Fact]
    public async Task ASyncTagIsScheduledListedAndFiredOnce()
    {
        var platform = new RecordingSyncPlatform();
        var sync = (await Register(sync: platform)).Sync;

        await sync.Register("send");
        // Registering the same tag twice schedules it only once, as the log shows.
        await sync.Register("send");
        var tags = await sync.GetTags();

        // A successful firing returns true and removes the one-shot tag.
        Assert.True(await platform.FireAsync("send"));
        Assert.Equal(new[] { "send" }, tags);
        Assert.Empty(await sync.GetTags());
        Assert.Equal(new[] { "schedule send", "dispatch send" }, platform.Log);
    }

    [Fact]
    public async Task AFailingSyncIsRetriedUntilItsLastChanceAndAnUntrustedScopeOrADeniedPermissionIsRefused()
    {
        var chances = new List<Boolean>();
        // Every dispatch fails, and each attempt records whether the platform marked it as the
        // last chance.
        var platform = new RecordingSyncPlatform { Dispatch = (_, task) => { chances.Add(task.LastChance); return Task.FromException(new InvalidOperationException()); } };
        var sync = (await Register(sync: platform)).Sync;
        await sync.Register("send");

        // Four firings are tried, but only three dispatches happen: the tag is dropped after the
        // last chance, so the fourth firing finds nothing.
        for (var i = 0; i < 4; i++)
        {
            Assert.False(await platform.FireAsync("send"));
        }

        Assert.Equal(new[] { false, false, true }, chances);
        Assert.Empty(await sync.GetTags());
        Assert.Empty(platform.Scheduled);
        // A plain http scope gives SecurityError, and a registry whose permission policy denies
        // gives NotAllowedError, both before anything is scheduled.
        Assert.Equal("SecurityError", (await Assert.ThrowsAsync<DomException>(() => Register(sync: platform, scope: "http://a.test/").Result.Sync.Register("x"))).Name);
        var denied = new ServiceWorkerRegistry(new ServiceWorkerPlatform()) { SyncPlatform = platform, PermissionPolicy = new PermissionPolicy(PermissionState.Denied) };
        var registration = await denied.RegisterAsync(new Url("https://a.test/sw.js"), new Url("https://a.test/"));
        Assert.Equal("NotAllowedError", (await Assert.ThrowsAsync<DomException>(() => registration.Sync.Register("x"))).Name);
        Assert.Empty(platform.Scheduled);
    }

    [Fact]
    public async Task APeriodicSyncStaysScheduledAfterFiringUntilItIsUnregistered()
    {
        var platform = new RecordingSyncPlatform();
        var periodic = (await Register(sync: platform)).PeriodicSync;

        // A periodic tag takes a minimum interval in its options.
        await periodic.Register("news", new BackgroundSyncOptions { MinInterval = 1000 });
        Assert.True(await platform.FireAsync("news"));
        var tags = await periodic.GetTags();
        await periodic.Unregister("news");

        Assert.Equal(new[] { "news" }, tags);
        Assert.Empty(await periodic.GetTags());
        // After firing, the periodic tag is scheduled again, and Unregister cancels it.
        Assert.Equal(new[] { "schedule news", "dispatch news", "schedule news", "cancel news" }, platform.Log);
    }

    private static Task<ServiceWorkerRegistration> Register(IPushPlatform? push = null, ISyncPlatform? sync = null, String scope = "https://a.test/")
    {
        // The null-forgiving operators allow a registry with no push or no sync platform when a
        // test leaves that one out.
        var registry = new ServiceWorkerRegistry(new ServiceWorkerPlatform()) { PushPlatform = push!, SyncPlatform = sync! };
        return registry.RegisterAsync(new Url(scope + "sw.js"), new Url(scope));
    }
}
