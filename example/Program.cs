using AngleSharp;
using AngleSharp.Browser;
using AngleSharp.Css;
using AngleSharp.Css.Dom;
using AngleSharp.Css.Painting;
using AngleSharp.Css.Parser;
using AngleSharp.Css.TypedOm;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using AngleSharp.Html.Dom;
using AngleSharp.Io;
using AngleSharp.Io.ClipboardApi;
using AngleSharp.Io.Dom;
using AngleSharp.Io.Network;
using AngleSharp.Io.PermissionsApi;
using AngleSharp.Io.PushApi;
using AngleSharp.Io.ServiceWorkerApi;
using AngleSharp.Io.WebRtc;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

// A context whose custom element host is the recording stand-in of stubs/.
var host = new RecordingElementHost();
var window = new BrowsingContext(host).Window;
var document = window.Document;

// Define <my-el> observing "title", then insert it, change it and remove it again.
window.CustomElements().Define("my-el", new RecordingElementHost.Constructor("title"));
var element = (Element)document.AppendChild(document.CreateElement("my-el"));
element.ToggleAttribute("title");
element.ToggleAttribute("hidden", true);
Console.WriteLine($"connected: {element.IsConnected()}, hidden: {element.HasAttribute("hidden")}");
document.RemoveChild(element);
Console.WriteLine($"connected: {element.IsConnected()}");

foreach (var call in host.Calls)
{
    Console.WriteLine(call);
}

// CSS Typed OM numbers: parse a calc() expression, compute with unit values, convert units.
var width = CssNumericValue.Parse("calc(100% - 2 * 8px)");
Console.WriteLine($"{width} is a {width.GetType().Name}; {CssHelpers.In(1).Add(CssHelpers.Px(4)).To("px")}");

// Property values: an element's inline style through its attributeStyleMap, and a registered custom property.
var box = document.CreateElement("div");
box.SetAttribute("style", "width: 10px");
box.GetAttributeStyleMap()!.Set("transform", CssStyleValue.Parse("transform", "rotate(45deg) scale(2)"));
CssHelpers.RegisterProperty(window, new PropertyDefinition { Name = "--gap", Syntax = "<length>", InitialValue = "0px" });
Console.WriteLine($"style=\"{box.GetAttribute("style")}\"; --gap: {CssStyleValue.Parse("--gap", "2em", document.Context).GetType().Name}");

// Style sheets and the cascade: a style element's sheet (through the CssStyleSheetProvider service), read back through
// the CSSOM, and the computed style of an element that a @media rule and an @property registration reach.
var cssWindow = new BrowsingContext(new CssStyleSheetProvider(), new DefaultRenderDevice { ViewPortWidth = 800 }).Window;
var page = cssWindow.Document;
var body = page.AppendChild(page.CreateElement("html")).AppendChild(page.CreateElement("body"));
var style = body.AppendChild(page.CreateElement("style"));
style.TextContent = "@property --pad { syntax: '<length>'; inherits: true; initial-value: 2px } @media (min-width: 600px) { p { color: blue } }";
var paragraph = body.AppendChild(page.CreateElement("p"));
var sheet = (ICssStyleSheet)((ILinkStyle)style).Sheet!;
Console.WriteLine($"{sheet.Rules[1]!.CssText}; color: {cssWindow.GetComputedStyleOfScript((IElement)paragraph).GetPropertyValue("color")}, --pad: {((IElement)paragraph).ComputedStyleMap()!.Get("--pad")}");

// A Path2D hit-tested and filled on the recording canvas of the Paint API.
var path = new Path2D();
path.RoundRect(0, 0, 40, 20, 4);
var canvas = new RecordingPaintRenderingContext2D(new PaintSize(40, 20));
canvas.FillStyle = "rebeccapurple";
canvas.Fill(path);
Console.WriteLine($"inside: {canvas.IsPointInPath(path, 20, 10)}; {String.Join("; ", canvas.Commands)}");

// matchMedia follows the device; paint() draws with a definition that the stand-in module loader of stubs/ registers;
// an image picks the srcset candidate of the device's pixel ratio.
var device = new DefaultRenderDevice { ViewPortWidth = 800, Resolution = 192 };
var modules = new PaintModuleLoader().Add("https://example.test/half.js", scope => scope.RegisterPaint("half", new PaintDefinition((context, size, _, _) => context.FillRect(0, 0, size.Width / 2, size.Height))));
var paintWindow = new BrowsingContext(device, modules).Window;
paintWindow.Document.DocumentUri = "https://example.test/";
var narrow = paintWindow.MatchMedia("(max-width: 600px)");
narrow.Changed += (_, _) => Console.WriteLine($"(max-width: 600px) matches: {narrow.IsMatched}");
device.ViewPortWidth = 500;
await CssHelpers.GetPaintWorklet(paintWindow).AddModule("half.js");
var tile = (IElement)paintWindow.Document.AppendChild(paintWindow.Document.CreateElement("div"));
tile.SetAttribute("style", "background-image: paint(half)");
Console.WriteLine($"paint: {String.Join("; ", ((RecordingPaintRenderingContext2D)tile.DrawPaintImages("background-image", new PaintSize(20, 10))[0].Context).Commands)}");
var img = (IHtmlImageElement)tile.AppendChild(paintWindow.Document.CreateElement("img"));
img.SetAttribute("srcset", "a.png 1x, b.png 2x");
Console.WriteLine($"img: {img.GetImageSource()?.Url}");

// 004: fetch an about: page from the context's requester, then read a Blob with a FileReader.
var about = new AboutRequester();
about.SetRoute("hello", (request, _) => Task.FromResult<IResponse>(new DefaultResponse { Address = request.Address, Content = new MemoryStream(Encoding.UTF8.GetBytes("hello from about:")) }));
var ioWindow = new BrowsingContext(about).Window;
var response = await ioWindow.Fetch("about:hello");
Console.WriteLine($"fetch: {response.Status} {await response.Text()}");
var reader = new FileReader(ioWindow);
var loaded = new TaskCompletionSource();
reader.Loaded += (_, _) => loaded.SetResult();
reader.ReadAsDataUrl(new Blob(new Object[] { "hi" }, new BlobPropertyBag { Type = "text/plain" }));
await loaded.Task;
Console.WriteLine($"blob: {reader.Result}");

// 004: a note kept in IndexedDB goes to the clipboard stand-in while a Web Lock is held. The IndexedDB part runs as one
// task on the event loop stand-in, as a page's script would, so its handlers are attached before any event fires.
var clipboard = new MemoryClipboardPlatform();
var loop = new ScriptEventLoop();
var webWindow = new BrowsingContext(new PermissionPolicy(PermissionState.Granted), new ClipboardProviderFactory(), clipboard, loop).Window;
webWindow.Document.DocumentUri = "https://example.test/";
var note = new TaskCompletionSource<Object?>();
loop.Enqueue(() =>
{
    var open = webWindow.IndexedDB()!.Open("notes", 1);
    open.UpgradeNeeded += (_, _) => ((IdbDatabase)open.Result!).CreateObjectStore("notes", new IdbObjectStoreParameters { AutoIncrement = true }).Add("a note from IndexedDB");
    open.Succeeded += (_, _) =>
    {
        var get = ((IdbDatabase)open.Result!).Transaction("notes").ObjectStore("notes").Get(1);
        get.Succeeded += (_, _) => note.SetResult(get.Result);
    };
});
await webWindow.Navigator.Locks()!.Request("clipboard", async _ =>
{
    await webWindow.Navigator.ClipboardOrDenied().WriteText($"{await note.Task}");
    return null;
});
Console.WriteLine($"clipboard: {clipboard.Text}");

// 004: two RTCPeerConnections on the loopback platform exchange offer, answer and candidates, then a text.
var rtcWindow = new BrowsingContext(new LoopbackRtcPlatform()).Window;
var (caller, callee) = (new RtcPeerConnection(rtcWindow), new RtcPeerConnection(rtcWindow));
var candidates = new List<(RtcPeerConnection To, RtcIceCandidateInit? Candidate)>();
caller.IceCandidate += (_, ev) => candidates.Add((callee, ((RtcPeerConnectionIceEvent)ev).Candidate?.ToJson()));
callee.IceCandidate += (_, ev) => candidates.Add((caller, ((RtcPeerConnectionIceEvent)ev).Candidate?.ToJson()));
callee.DataChannel += (_, ev) => ((RtcDataChannelEvent)ev).Channel.Message += (_, m) => Console.WriteLine($"rtc: {((MessageEvent)m).Data}");
var chat = caller.CreateDataChannel("chat");
chat.Opened += (_, _) => chat.Send("hello over a data channel");
var offer = await caller.CreateOffer();
await caller.SetLocalDescription(offer);
await callee.SetRemoteDescription(offer);
var answer = await callee.CreateAnswer();
await callee.SetLocalDescription(answer);
await caller.SetRemoteDescription(answer);
foreach (var (to, candidate) in candidates)
{
    await to.AddIceCandidate(candidate);
}

// 004: a service worker answers a request, takes a push message and fires a background sync.
var scheduler = new RecordingSyncPlatform { Dispatch = (_, task) => { Console.WriteLine($"sync: {task.Tag}"); return Task.CompletedTask; } };
var registry = new ServiceWorkerRegistry(new ServiceWorkerPlatform
{
    Fetch = (_, request, _) => Task.FromResult<IResponse>(new DefaultResponse { Address = request.Address, Content = new MemoryStream(Encoding.UTF8.GetBytes("from the worker")) }),
})
{
    PushPlatform = new PushPlatform { Dispatch = (_, data) => { Console.WriteLine($"push: {data.Text()}"); return Task.CompletedTask; } },
    SyncPlatform = scheduler,
};
var registration = await registry.RegisterAsync(new Url("https://example.test/sw.js"), new Url("https://example.test/"));
using var answered = await new ServiceWorkerRequester(about, registry).RequestAsync(new Request { Address = new Url("https://example.test/data") }, CancellationToken.None);
Console.WriteLine($"service worker: {new StreamReader(answered.Content).ReadToEnd()}");
var subscription = await registration.PushManager.Subscribe();
await registry.DeliverPushAsync(subscription.Endpoint, Encoding.UTF8.GetBytes("a push message"));
await registration.Sync.Register("outbox");
await scheduler.FireAsync("outbox");
