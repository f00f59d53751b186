/*
 * Exercises PermissionPolicy's lookup order, change events and prompting, then the navigator
 * permissions and storage objects that read from a policy. A state is looked up for the origin
 * first, then in the policy-wide fallback, then in the constructor's default, which is Prompt when
 * none is given. Page addresses and bare origins share one entry. A granted answer from the prompt
 * handler is remembered, so the same origin is not asked twice.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Io.Dom;
using AngleSharp.Io.PermissionsApi;
using AngleSharp.Io.StorageManagerApi;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;
using static WebLockTests;

public class PermissionTests
{
    [Fact]
    public void APolicyPrefersTheOriginsStateOverTheFallbackOverTheDefaultAndRaisesChanged()
    {
        var policy = new PermissionPolicy();
        var changes = new List<String>();
        // The policy-wide Set carries an empty origin, which is why the first recorded change
        // starts with a space.
        policy.Changed += (_, e) => changes.Add($"{e.Origin} {e.Name}");

        policy.Set("geolocation", PermissionState.Granted);
        policy.Set("https://a.test/page", "geolocation", PermissionState.Denied);

        // The Denied state was stored under a full page address yet is found by the bare origin,
        // so Set reduces the address to its origin.
        Assert.Equal(PermissionState.Denied, policy.Query("https://a.test", "geolocation"));
        Assert.Equal(PermissionState.Granted, policy.Query("https://b.test", "geolocation"));
        // push has neither an origin state nor a fallback, so the default Prompt comes back.
        Assert.Equal(PermissionState.Prompt, policy.Query("https://a.test", "push"));
        Assert.Equal(new[] { " geolocation", "https://a.test geolocation" }, changes);
        // Set rejects permission names it does not know.
        Assert.Throws<ArgumentException>(() => policy.Set("unknown", PermissionState.Granted));
    }

    [Fact]
    public async Task ThePromptHandlerIsAskedOnceAndItsAnswerKeptWithoutOneARequestIsDenied()
    {
        var policy = new PermissionPolicy();
        // With no PromptHandler, a request that would need a prompt resolves to Denied.
        Assert.Equal(PermissionState.Denied, await policy.RequestAsync("https://a.test", "push"));

        var asked = new List<String>();
        policy.PromptHandler = (origin, name) =>
        {
            asked.Add($"{origin} {name}");
            return Task.FromResult(PermissionState.Granted);
        };

        // Both requests come from the same origin; the first Granted answer is stored, so the
        // second resolves from the policy and the handler is asked only once, with the path
        // stripped from the origin.
        Assert.Equal(PermissionState.Granted, await policy.RequestAsync("https://a.test/x", "push"));
        Assert.Equal(PermissionState.Granted, await policy.RequestAsync("https://a.test/y", "push"));
        Assert.Equal(new[] { "https://a.test push" }, asked);
    }

    [Fact]
    public async Task NavigatorPermissionsQueryTheStateOfTheDocumentsOrigin()
    {
        var policy = new PermissionPolicy(PermissionState.Denied);
        policy.Set("https://a.test", "notifications", PermissionState.Granted);
        var permissions = Secure("https://a.test/app", policy).Navigator.Permissions()!;

        Assert.Equal(PermissionState.Granted, await permissions.Query("notifications"));
        Assert.Equal(PermissionState.Denied, await permissions.Query("push"));
        // An unknown name yields Prompt here instead of throwing as Set does.
        Assert.Equal(PermissionState.Prompt, await permissions.Query("unknown"));
        // When Secure is given no policy, Permissions() returns null.
        Assert.Null(Secure("https://a.test/").Navigator.Permissions());
    }

    [Fact]
    public async Task AStorageManagerEstimatesAndPersistsForItsOriginAndAsksForPersistentStorage()
    {
        var platform = new MemoryStorageManagerPlatform { Quota = 100, Usage = 40 };
        // The manager's origin comes from a fixed callback, while the navigator storage below
        // takes its origin from the document at b.test.
        var manager = new StorageManager(platform, () => "https://a.test");
        var policy = new PermissionPolicy { PromptHandler = (_, _) => Task.FromResult(PermissionState.Denied) };
        var storage = Secure("https://b.test/", policy, new StorageManagerProviderFactory(platform)).Navigator.Storage()!;

        var estimate = await manager.Estimate();

        Assert.Equal((40UL, 100UL), (estimate.Usage, estimate.Quota));
        // Tuple elements are awaited left to right, so Persisted is read before and after Persist:
        // false, then the grant, then true.
        Assert.Equal((false, true, true), (await manager.Persisted(), await manager.Persist(), await manager.Persisted()));
        // The prompt handler denies, so persisting through the navigator fails and b.test stays
        // unpersisted, even though the shared platform persisted a.test.
        Assert.Equal((false, false), (await storage.Persist(), await storage.Persisted()));
        Assert.Equal(100UL, (await storage.Estimate()).Quota);
        // For an about:blank document, Estimate throws InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => Secure("about:blank", new StorageManagerProviderFactory(platform)).Navigator.Storage()!.Estimate());
    }
}
