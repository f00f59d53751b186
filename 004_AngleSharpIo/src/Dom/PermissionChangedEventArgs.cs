namespace AngleSharp.Io.Dom;

using System;

/// <summary>
/// Names the permission whose state changed, and the origin; an empty origin stands for all.
/// </summary>
public sealed class PermissionChangedEventArgs : EventArgs
{
    /// <summary>
    /// Creates the arguments of a change.
    /// </summary>
    public PermissionChangedEventArgs(String origin, String name)
    {
        Origin = origin;
        Name = name;
    }

    /// <summary>
    /// Gets the origin, empty for all origins.
    /// </summary>
    public String Origin { get; }

    /// <summary>
    /// Gets the name of the permission.
    /// </summary>
    public String Name { get; }
}
