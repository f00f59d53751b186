namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Threading.Tasks;

/// <summary>
/// Queries and requests permissions for an origin through the context's permission policy.
/// </summary>
[DomName("Permissions")]
public sealed class Permissions
{
    /// <summary>
    /// The name of the DOM exception for a refused permission.
    /// </summary>
    public const String NotAllowedError = "NotAllowedError";

    private readonly IPermissionPolicy _policy;
    private readonly Func<String?> _getOrigin;

    /// <summary>
    /// Creates the permissions of the origin that the delegate gives on each use.
    /// </summary>
    /// <param name="policy">The policy that decides.</param>
    /// <param name="getOrigin">Gives the current origin.</param>
    public Permissions(IPermissionPolicy policy, Func<String?> getOrigin)
    {
        _policy = policy ?? throw new ArgumentNullException(nameof(policy));
        _getOrigin = getOrigin ?? throw new ArgumentNullException(nameof(getOrigin));
    }

    /// <summary>
    /// Gives the state of the permission without prompting.
    /// </summary>
    /// <param name="name">The name of the permission.</param>
    [DomName("query")]
    public Task<PermissionState> Query(String name) => Task.FromResult(GetState(name));

    /// <summary>
    /// Gets the state of the permission; a permission the policy does not support is always prompt.
    /// </summary>
    /// <param name="name">The name of the permission.</param>
    public PermissionState GetState(String name) =>
        _policy.IsSupported(name) ? _policy.Query(Origin, name) : PermissionState.Prompt;

    /// <summary>
    /// Requests the permission, which may prompt the user.
    /// </summary>
    /// <param name="name">The name of the permission.</param>
    public Task<PermissionState> RequestAsync(String name) => _policy.RequestAsync(Origin, name);

    /// <summary>
    /// Requests the permission and throws a NotAllowedError unless it is granted.
    /// </summary>
    /// <param name="name">The name of the permission.</param>
    public async Task EnsureGrantedAsync(String name)
    {
        if (await RequestAsync(name).ConfigureAwait(false) != PermissionState.Granted)
        {
            throw new DomException(NotAllowedError);
        }
    }

    /// <summary>
    /// Gets the permissions of the window's origin, or null when its context has no policy.
    /// </summary>
    /// <param name="window">The window.</param>
    public static Permissions? ForWindow(IWindow? window)
    {
        var policy = window?.Document?.Context?.GetService<IPermissionPolicy>();
        return policy is null ? null : new Permissions(policy, () => LockManager.GetOrigin(window));
    }

    private String Origin => _getOrigin() ?? String.Empty;
}
