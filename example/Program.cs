using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Io;
using AngleSharp.Io.Dom;
using AngleSharp.Io.Network;
using AngleSharp.Stubs;
using System;
using System.IO;
using System.Text;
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
