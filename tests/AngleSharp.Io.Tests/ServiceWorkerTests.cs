/*
 * Covers service workers end to end. A ServiceWorkerRegistry registers scripts by scope through a
 * ServiceWorkerPlatform whose Install, Fetch and Message callbacks supply the worker's behavior. A
 * container taken from the navigator registers for the document's origin and rejects foreign
 * scripts or scopes. ServiceWorkerRequester asks the matching active worker first and falls back
 * to the network. Messages travel from the controller to the worker and from the registry back to
 * the clients it controls.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Io.Dom;
using AngleSharp.Io.Network;
using AngleSharp.Io.ServiceWorkerApi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static WebLockTests;

public class ServiceWorkerTests
{
    [Fact]
    public async Task TheRegistryInstallsAndActivatesResolvesReadyMatchesTheLongestScopeAndUnregisters()
    {
        var log = new List<String>();
        var platform = new ServiceWorkerPlatform
        {
            Install = worker =>
            {
                // The handler is attached during Install, so the log records only the states that
                // follow: Installed, Activating, Activated.
                worker.StateChanged += (_, _) => log.Add(worker.State.ToString());
                log.Add("install " + worker.ScriptUrl);
                return Task.CompletedTask;
            },
        };
        var registry = new ServiceWorkerRegistry(platform);
        // Ready is taken before any registration exists, so it must complete later, once a
        // registration covering the page becomes active.
        var ready = new ServiceWorkerContainer(registry, () => new Url("https://a.test/app/page")).Ready;

        var app = await registry.RegisterAsync(new Url("https://a.test/app/sw.js"), new Url("https://a.test/app/"));
        var root = await registry.RegisterAsync(new Url("https://a.test/sw.js"), new Url("https://a.test/"));
        var worker = app.Active;

        // The page under /app/ is covered by both scopes, and Ready resolves to the app
        // registration.
        Assert.Same(app, await ready.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(new[] { "install https://a.test/app/sw.js", "Installed", "Activating", "Activated" }, log.GetRange(0, 4));
        Assert.Same(app, registry.Match(new Url("https://a.test/app/x")));
        // Match picks the longest scope containing the URL: /app/x goes to app, while /other fits
        // only root.
        Assert.Same(root, registry.Match(new Url("https://a.test/other")));
        Assert.True(await app.Unregister());
        // The second Unregister returns false because the registration is already removed;
        // afterwards /app/x falls back to root, and the former active worker is Redundant.
        Assert.False(await app.Unregister());
        Assert.Same(root, registry.Match(new Url("https://a.test/app/x")));
        Assert.Equal((ServiceWorkerState.Redundant, null), (worker.State, app.Active));
    }

    [Fact]
    public async Task NavigatorServiceWorkerRegistersForATrustworthyOriginAndIsMissingForAnUntrustedOne()
    {
        var factory = new ServiceWorkerProviderFactory(new ServiceWorkerRegistry(new ServiceWorkerPlatform()));
        var container = Secure("https://a.test/app/index.html", factory, new AngleSharp.Stubs.RecordingSyncPlatform()).Navigator.ServiceWorker()!;

        // The relative script URL resolves against the document, and with no scope option the
        // scope is the script's directory, /app/.
        var registration = await container.Register("sw.js");

        Assert.Equal("https://a.test/app/", registration.Scope);
        Assert.Same(registration, await container.GetRegistration());
        Assert.Equal(new[] { registration }, await container.GetRegistrations());
        Assert.Same(registration.Active, container.Controller);
        Assert.NotNull(registration.Sync);
        // A script from another origin, or a scope above the script's directory, is rejected with
        // a SecurityError.
        Assert.Equal("SecurityError", (await Assert.ThrowsAsync<DomException>(() => container.Register("https://b.test/sw.js"))).Name);
        Assert.Equal("SecurityError", (await Assert.ThrowsAsync<DomException>(() => container.Register("sw.js", new ServiceWorkerRegistrationOptions { Scope = "/" }))).Name);
        Assert.NotNull(Secure("http://localhost/", factory).Navigator.ServiceWorker());
        Assert.Null(Secure("http://a.test/", factory).Navigator.ServiceWorker());
    }

    [Fact]
    public async Task TheRequesterLetsTheActiveWorkerAnswerAndFallsBackToTheNetwork()
    {
        using var server = new TestServer((_, _, response) => TestServer.Write(response, "network"));
        // Fetch answers only /app/cached; returning null lets the request fall through to the
        // network.
        var platform = new ServiceWorkerPlatform
        {
            Fetch = (_, request, _) => Task.FromResult<IResponse>(request.Address.PathName == "/app/cached"
                ? new DefaultResponse { Address = request.Address, Content = new MemoryStream(Encoding.UTF8.GetBytes("worker")) }
                : null!),
        };
        var registry = new ServiceWorkerRegistry(platform);
        await registry.RegisterAsync(new Url(server.Address + "app/sw.js"), new Url(server.Address + "app/"));
        var requester = new ServiceWorkerRequester(new HttpClientRequester(), registry);

        async Task<String> Get(String path)
        {
            using var response = await requester.RequestAsync(new Request { Address = new Url(server.Address + path) }, CancellationToken.None);
            return new StreamReader(response.Content).ReadToEnd();
        }

        Assert.Equal(("worker", "network", "network"), (await Get("app/cached"), await Get("app/other"), await Get("outside")));
        // The server saw exactly two requests, app/other and outside; the cached path never
        // reached it, and registering did not request the script from it.
        Assert.Equal(2, server.Requests.Count);
    }

    [Fact]
    public async Task MessagesReachTheWorkerAndTheClientsItControls()
    {
        var received = new List<Object?>();
        var registry = new ServiceWorkerRegistry(new ServiceWorkerPlatform { Message = (_, message) => received.Add(message) });
        var container = Secure("https://a.test/", new ServiceWorkerProviderFactory(registry)).Navigator.ServiceWorker()!;
        var registration = await container.Register("/sw.js");
        MessageEvent? message = null;
        container.Message += (_, ev) => message = (MessageEvent)ev;

        container.Controller!.PostMessage("to worker");
        // PostMessageToClients returns how many controlled clients were reached; the single
        // container receives a MessageEvent whose origin has no trailing slash.
        var clients = registry.PostMessageToClients(registration.Active, "to client");

        Assert.Equal(new Object?[] { "to worker" }, received);
        Assert.Equal((1, "to client", "https://a.test"), (clients, message!.Data, message.Origin));
    }
}
