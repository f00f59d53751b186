/*
 * Checks that combining the core and IO DOM registrations into a recording registry declares the
 * IO interfaces. It also checks that the recorded members, constants, constructors and accessors
 * act on real IO objects when they are invoked. Both tests build a fresh registry the same way, so
 * neither depends on the other's state.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Io.ServiceWorkerApi;
using AngleSharp.Io.WebRtc;
using AngleSharp.Scripting;
using AngleSharp.Stubs;
using System;
using Xunit;
using static WebLockTests;

public class IoDomTests
{
    [Fact]
    public void RegisterDeclaresTheIoSurfaceWhoseLambdasRunOnTheIoObjects()
    {
        var registry = new RecordingRegistry();
        // Combine returns one registration delegate, and invoking it with the registry records
        // what both register calls declare, so the Window, Navigator and FileReader entries
        // checked below may come from either set.
        DomRegistrations.Combine(CoreDom.Register, IoDom.Register)(registry);
        var types = registry.Types;

        foreach (var name in new[] { "IDBFactory", "Response", "Headers", "RTCDataChannel", "ServiceWorkerContainer", "PushManager", "SyncManager" })
        {
            Assert.Contains(name, types.Keys);
        }

        // Two recorded entries under send mean an overloaded member; the count is exact, so adding
        // or removing an overload fails this line.
        Assert.Equal(2, types["RTCDataChannel"].Members["send"].Count);
        Assert.Contains("indexedDB", types["Window"].Members.Keys);
        Assert.Contains("fetch", types["Window"].Members.Keys);
        Assert.Equal("offer", registry.LiteralGroups[typeof(RtcSdpType)][RtcSdpType.Offer]);
        Assert.Equal(2, types["FileReader"].Constants["DONE"]);

        // The constructor is called with a null init argument, giving an empty Headers; reading
        // x-a after appending X-A shows header names match case-insensitively.
        var headers = (Headers)types["Headers"].Constructors[0].Call(null, new object?[] { null })!;
        types["Headers"]["append"].Call(headers, "X-A", "1");
        Assert.Equal("1", types["Headers"]["get"].Call(headers, "x-a"));
        var window = Secure("https://a.test/", new ServiceWorkerProviderFactory(new ServiceWorkerRegistry(new ServiceWorkerPlatform())), new LoopbackRtcPlatform());
        Assert.IsType<ServiceWorkerContainer>(types["Navigator"]["serviceWorker"].Get!(window.Navigator));
        // The RTCPeerConnection constructor receives the window as its only argument, wrapped by
        // ValueArguments.Of.
        Assert.IsType<RtcPeerConnection>(types["RTCPeerConnection"].Constructors[0].Invoke!(null, ValueArguments.Of(window)));
    }

    [Fact]
    public void ReadOnlyAttributesStayReadOnlyAndAbortedIsRegistered()
    {
        var registry = new RecordingRegistry();
        DomRegistrations.Combine(CoreDom.Register, IoDom.Register)(registry);
        var types = registry.Types;

        foreach (var name in new[] { "installing", "waiting", "active", "updateViaCache" })
        {
            // A null Set means no setter was recorded, which is how a read-only attribute shows up
            // in the registry.
            Assert.Null(types["ServiceWorkerRegistration"][name].Set);
        }

        Assert.Null(types["IDBRequest"]["source"].Set);
        Assert.Null(types["IDBRequest"]["transaction"].Set);
        // AbortSignal.Abort() yields a signal that is already aborted, so the recorded getter must
        // return true.
        Assert.Equal(true, types["AbortSignal"]["aborted"].Get!(AbortSignal.Abort()));
        Assert.Null(types["AbortSignal"]["aborted"].Set);
    }
}
