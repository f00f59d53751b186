namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Io.PermissionsApi;
using System;
using System.Threading.Tasks;

/// <summary>
/// API for requesting origin storage holds and storage estimates.
/// </summary>
[DomName("StorageManager")]
public sealed class StorageManager
{
    private readonly IStorageManagerPlatform _platform;
    private readonly Func<String> _getOrigin;
    private readonly Permissions _permissions;

    /// <summary>
    /// Creates storage management for the associated document.
    /// </summary>
    public StorageManager(IStorageManagerPlatform platform, Func<String> getOrigin)
        : this(platform, getOrigin, null)
    {
    }

    /// <summary>
    /// Creates storage management with an optional permission API.
    /// </summary>
    public StorageManager(IStorageManagerPlatform platform, Func<String> getOrigin, Permissions permissions)
    {
        _platform = platform ?? throw new ArgumentNullException(nameof(platform));
        _getOrigin = getOrigin ?? throw new ArgumentNullException(nameof(getOrigin));
        _permissions = permissions;
    }

    /// <summary>
    /// Gets storage usage and quota estimates for the document's origin.
    /// </summary>
    [DomName("estimate")]
    public async Task<StorageEstimate> Estimate()
    {
        var origin = GetOrigin();
        // A null estimate from the platform becomes an estimate with zero usage and zero quota.
        return await _platform.EstimateAsync(origin).ConfigureAwait(false) ?? new StorageEstimate();
    }

    /// <summary>
    /// Requests persistence for the document's origin.
    /// </summary>
    [DomName("persist")]
    public async Task<Boolean> Persist()
    {
        // The origin is resolved first, so an opaque origin throws before any permission prompt or
        // platform call.
        var origin = GetOrigin();
        // Without a Permissions object there is no prompt. Any state other than Granted counts as
        // denied.
        var denied = _permissions is not null
            && await _permissions.RequestAsync(PermissionNames.PersistentStorage).ConfigureAwait(false) is not PermissionState.Granted;

        // Short-circuits when denied, so PersistAsync is never called then. Returns true only when
        // permission allows it and the platform persisted.
        return !(denied || !await _platform.PersistAsync(origin).ConfigureAwait(false));
    }

    /// <summary>
    /// Gets whether the document's origin has storage persistence.
    /// </summary>
    [DomName("persisted")]
    public async Task<Boolean> Persisted()
    {
        var origin = GetOrigin();
        return await _platform.PersistedAsync(origin).ConfigureAwait(false);
    }

    private String GetOrigin()
    {
        var origin = _getOrigin();

        // A null or empty origin is treated as opaque and throws instead of reaching the platform.
        return !String.IsNullOrEmpty(origin)
            ? origin
            : throw new InvalidOperationException("The storage is not available for an opaque origin.");
    }
}

/// <summary>
/// Origin storage usage and quota estimate.
/// </summary>
[DomName("StorageEstimate")]
public sealed class StorageEstimate
{
    /// <summary>
    /// Gets or sets the estimated storage usage in bytes.
    /// </summary>
    [DomName("usage")]
    public UInt64 Usage { get; set; }

    /// <summary>
    /// Gets or sets the storage quota in bytes.
    /// </summary>
    [DomName("quota")]
    public UInt64 Quota { get; set; }
}
