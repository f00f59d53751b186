/*
 * Checks file pickers and writables over MemoryFileSystemPlatform. Opened files are read back,
 * while saved files change only on Close and stay untouched after Abort. Insecure documents are
 * refused unless the options drop the requirement. Handles also ask a PermissionPolicy for read or
 * read-write access, and denials are remembered.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using AngleSharp.Io.FileSystemApi;
using AngleSharp.Io.PermissionsApi;
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;
using static WebLockTests;

public class FileSystemAccessTests
{
    [Fact]
    public async Task AnOpenedFileIsReadAndASavedOneWrittenWithSeekAndTruncateOnClose()
    {
        var platform = new MemoryFileSystemPlatform();
        platform.SetFile("a.txt", Encoding.UTF8.GetBytes("hello"), "text/plain");
        var window = Secure("https://a.test/", platform);

        var opened = await window.ShowOpenFilePicker();
        using var file = await opened[0].GetFile();
        var saved = await window.ShowSaveFilePicker(new SaveFilePickerOptions { SuggestedName = "b.txt" });
        var writable = await saved.CreateWritable();
        // Writes 11 bytes, seeks to 0, overwrites the first byte with "J" and cuts to 5, which
        // leaves "Jello".
        await writable.Write("hello world");
        await writable.Seek(0);
        await writable.Write("J");
        await writable.Truncate(5);

        // Until Close nothing is written, and the saved file exists but is empty.
        Assert.Equal("", Encoding.UTF8.GetString(platform.GetFile("b.txt")!));
        await writable.Close();

        Assert.Equal(("a.txt", "hello"), (file.Name, new StreamReader(((IBlob)file).Body).ReadToEnd()));
        Assert.Equal("Jello", Encoding.UTF8.GetString(platform.GetFile("b.txt")!));
    }

    [Fact]
    public async Task AnAbortedWritableLeavesTheFileAndAnInsecureDocumentIsRefused()
    {
        var platform = new MemoryFileSystemPlatform();
        platform.SetFile("a.txt", Encoding.UTF8.GetBytes("kept"));
        var handle = (await Secure("http://localhost/", platform).ShowOpenFilePicker())[0];

        // KeepExistingData starts the writable from the file's current content "kept".
        var writable = await handle.CreateWritable(new FileSystemCreateWritableOptions { KeepExistingData = true });
        await writable.Write("lost");
        // Abort drops the pending "lost", so the file keeps its old bytes.
        await writable.Abort();

        Assert.Equal("kept", Encoding.UTF8.GetString(platform.GetFile("a.txt")!));
        // A plain http origin other than localhost is refused with SecurityError.
        Assert.Equal("SecurityError", (await Assert.ThrowsAsync<DomException>(() => Secure("http://a.test/", platform).ShowSaveFilePicker())).Name);
        // Turning off RequireSecureContext lets even about:blank open the save picker.
        Assert.NotNull(await Secure("about:blank", platform, new FileSystemAccessOptions { RequireSecureContext = false }).ShowSaveFilePicker());
    }

    [Fact]
    public async Task AHandleAsksThePolicyForReadOrWriteAccess()
    {
        var platform = new MemoryFileSystemPlatform();
        platform.SetFile("a.txt", Encoding.UTF8.GetBytes("data"));
        // The prompt grants only read access and denies any other permission name.
        var policy = new PermissionPolicy { PromptHandler = (_, name) => Task.FromResult(name == "file-system-read" ? PermissionState.Granted : PermissionState.Denied) };
        var handle = (await Secure("https://a.test/", platform, policy).ShowOpenFilePicker())[0];
        var readWrite = new FileSystemHandlePermissionDescriptor { Mode = FileSystemPermissionMode.ReadWrite };

        // Reading the file prompts for read access, which is granted.
        using var file = await handle.GetFile();

        // Read-write has not been asked yet, so the query still reports Prompt.
        Assert.Equal(PermissionState.Prompt, await handle.QueryPermission(readWrite));
        // CreateWritable prompts for write access, is denied and fails with NotAllowedError.
        Assert.Equal("NotAllowedError", (await Assert.ThrowsAsync<DomException>(() => handle.CreateWritable())).Name);
        // The denial is remembered, so the same query now reports Denied.
        Assert.Equal(PermissionState.Denied, await handle.QueryPermission(readWrite));
        // With no descriptor the query asks about read access, which was granted when GetFile
        // prompted.
        Assert.Equal(PermissionState.Granted, await handle.QueryPermission());
    }
}
