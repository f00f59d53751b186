/*
 * Exercises the device-facing services a window exposes: geolocation, storage buckets, file
 * slices, the clipboard, notifications, navigator facts and sendBeacon. Most tests build a window
 * with the imported Secure helper, passing in-memory platforms, provider factories or a
 * PermissionPolicy. They then call the navigator or window API and compare what it returns with
 * what the platform recorded. Permission and platform gaps are checked through the DomException
 * name, usually NotAllowedError.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.ClipboardApi;
using AngleSharp.Io.Dom;
using AngleSharp.Io.FileSystemApi;
using AngleSharp.Io.GeolocationApi;
using AngleSharp.Io.Network;
using AngleSharp.Io.NotificationsApi;
using AngleSharp.Io.PermissionsApi;
using AngleSharp.Io.Storage;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static WebLockTests;

public class DeviceTests
{
    [Fact]
    public async Task GeolocationReportsThePlatformsReadingUnlessThePermissionIsDenied()
    {
        // The platform hands back this one reading, so the asserted coordinates must match these
        // values exactly.
        var factory = new GeolocationProviderFactory(new FixedGeolocationPlatform(new GeolocationReading { Latitude = 47.1, Longitude = 8.5, Accuracy = 10 }));
        // Starting the policy at Granted lets the first request succeed without any prompt
        // handler.
        var policy = new PermissionPolicy(PermissionState.Granted);
        var window = Secure("https://a.test/", factory, policy);

        var position = await window.Navigator.Geolocation()!.GetCurrentPosition();
        // The denial is keyed by the origin without its trailing slash and by the name
        // "geolocation", and it reaches the same window, so only the second request fails.
        policy.Set("https://a.test", "geolocation", PermissionState.Denied);

        Assert.Equal((47.1, 8.5, 10.0), (position.Coordinates.Latitude, position.Coordinates.Longitude, position.Coordinates.Accuracy));
        Assert.Equal("NotAllowedError", (await Assert.ThrowsAsync<DomException>(() => window.Navigator.Geolocation()!.GetCurrentPosition())).Name);
    }

    [Fact]
    public async Task AnEmptyStorageKeyHoldsItsValueGeolocationWaitsLongestByDefaultAndFileSlicesCountFromTheEnd()
    {
        var bucket = new StorageBucket();
        // An empty string is accepted as a key and must read back its own value.
        bucket.Set("", "x");
        var geolocation = new OptionsPlatform();
        // No options are passed here, so OptionsPlatform captures the defaults the provider fills
        // in.
        await Secure("https://a.test/", new GeolocationProviderFactory(geolocation)).Navigator.Geolocation()!.GetCurrentPosition();
        var files = new MemoryFileSystemPlatform();
        files.SetFile("a.txt", Encoding.UTF8.GetBytes("hello world"), "text/plain");
        // The platform holds a single file, so the picker's first handle is a.txt; the file is
        // disposed at the end of the test.
        using var file = await (await Secure("https://a.test/", files).ShowOpenFilePicker())[0].GetFile();
        // Reads a blob's whole body as text and pairs it with its type, so content and type can be
        // compared in one assertion.
        Func<IBlob, (String, String)> read = blob => (new StreamReader(blob.Body).ReadToEnd(), blob.Type);

        Assert.Equal("x", bucket.Get(""));
        // The default timeout is the largest unsigned 32-bit value, so without options the
        // provider waits as long as it can.
        Assert.Equal(0xFFFFFFFF, geolocation.Options!.Timeout);
        // A negative start counts from the end: 11 bytes minus 5 starts at 6, giving "world", and
        // a slice without a content type has an empty type.
        Assert.Equal(("world", ""), read(file.Slice(-5)));
        // The end -6 becomes 11 - 6 = 5, so bytes 0 to 5 give "hello", and the third argument sets
        // the slice's type.
        Assert.Equal(("hello", "text/html"), read(file.Slice(0, -6, "text/html")));
    }

    [Fact]
    public async Task TheClipboardWritesAndReadsThePlatformsTextAndWithoutAPlatformIsNotAllowed()
    {
        var platform = new MemoryClipboardPlatform();
        // The clipboard comes from the factory and works on the given in-memory platform.
        var clipboard = Secure("https://a.test/", new ClipboardProviderFactory(), platform).Navigator.ClipboardOrDenied();

        await clipboard.WriteText("copied");

        // The written text must land in the platform and also come back through ReadText.
        Assert.Equal(("copied", "copied"), (platform.Text, await clipboard.ReadText()));
        // A factory with no platform still yields a clipboard, but reading from it fails with
        // NotAllowedError.
        Assert.Equal("NotAllowedError", (await Assert.ThrowsAsync<DomException>(() => Secure("https://a.test/", new ClipboardProviderFactory()).Navigator.ClipboardOrDenied().ReadText())).Name);
        // With no factory at all, ClipboardOrDenied still returns an object, and writing to it
        // fails the same way.
        Assert.Equal("NotAllowedError", (await Assert.ThrowsAsync<DomException>(() => Secure("https://a.test/").Navigator.ClipboardOrDenied().WriteText("x"))).Name);
    }

    [Fact]
    public async Task ANotificationReachesThePlatformOnceThePermissionIsGranted()
    {
        // Records platform calls in order, so the assertion checks both which calls happened and
        // their sequence.
        var shown = new List<String>();
        var platform = new NotificationPlatform
        {
            Show = n => { shown.Add($"show {n.Title}: {n.Body}"); return Task.CompletedTask; },
            Close = n => { shown.Add($"close {n.Title}"); return Task.CompletedTask; },
        };
        // The prompt grants only "notifications" and denies any other name.
        var policy = new PermissionPolicy { PromptHandler = (_, name) => Task.FromResult(name == "notifications" ? PermissionState.Granted : PermissionState.Denied) };
        var window = Secure("https://a.test/", platform, policy);

        // This notification is created while the permission is still Default, and the expected
        // list shows it never reaches the platform.
        _ = new Notification(window, "early");
        var before = Notification.GetPermission(window);
        // Requesting runs the prompt handler, which answers Granted for this name.
        var answer = await Notification.RequestPermission(window);
        // Once permission is granted, construction shows the notification and Close then removes
        // it, giving the two expected entries.
        new Notification(window, "Hi", "there").Close();

        Assert.Equal((NotificationPermission.Default, NotificationPermission.Granted), (before, answer));
        Assert.Equal(new[] { "show Hi: there", "close Hi" }, shown);
    }

    [Fact]
    public void TheNavigatorGivesLanguagesAsACopyAndTheHostsFacts()
    {
        // The cast to the concrete Navigator is needed to assign the Languages property.
        var navigator = (AngleSharp.Browser.Dom.Navigator)new BrowsingContext().Window.Navigator;
        navigator.Languages = new[] { "de-CH", "de" };

        // Changing the array returned by Languages() must not alter the stored list, which the
        // next assertions confirm.
        navigator.Languages()[0] = "fr";

        Assert.Equal("de-CH", navigator.Language());
        Assert.Equal(new[] { "de-CH", "de" }, navigator.Languages);
        // HardwareConcurrency follows the process's processor count, while cookies report enabled,
        // touch points 0 and webdriver false.
        Assert.Equal((Environment.ProcessorCount, true, 0, false), (navigator.HardwareConcurrency(), navigator.CookieEnabled(), navigator.MaxTouchPoints(), navigator.Webdriver()));
    }

    [Fact]
    public async Task SendBeaconPostsTheDataToTheUrlRelativeToTheDocumentWithoutWaiting()
    {
        // SendBeacon does not wait for the request, so the server's handler completes this source
        // and the test awaits it.
        var received = new TaskCompletionSource<String>();
        using var server = new TestServer((request, body, response) => received.SetResult($"{request.HttpMethod} {request.Url!.AbsolutePath} {request.ContentType} {body}"));
        // The document address ends in "page/", so the relative "beacon" resolves to /page/beacon.
        var window = Secure(server.Address + "page/", new HttpClientRequester());

        // True only means the beacon was queued; the request reaches the server later.
        Assert.True(window.Navigator.SendBeacon("beacon", "ping"));
        // A string body is sent by POST as text/plain;charset=UTF-8, and the wait is capped at 10
        // seconds.
        Assert.Equal("POST /page/beacon text/plain;charset=UTF-8 ping", await received.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        // A window built without a requester gets false from SendBeacon instead of an exception.
        Assert.False(Secure(server.Address).Navigator.SendBeacon("beacon", "ping"));
        // An ftp URL is rejected with ArgumentException rather than a false result.
        Assert.Throws<ArgumentException>(() => window.Navigator.SendBeacon("ftp://a.test/"));
    }

    /// <summary>
    /// Keeps the options the provider passes and answers with an empty reading, so the test can
    /// inspect the defaults.
    /// </summary>
    private sealed class OptionsPlatform : IGeolocationPlatform
    {
        /// <summary>
        /// Stays null until the first position request arrives.
        /// </summary>
        public GeolocationOptions? Options;

        public Task<GeolocationReading> GetCurrentPositionAsync(GeolocationOptions options)
        {
            Options = options;
            return Task.FromResult(GeolocationReading.Empty);
        }
    }
}
