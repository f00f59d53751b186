using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Stubs;
using System;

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
