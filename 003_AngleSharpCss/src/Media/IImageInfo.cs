namespace AngleSharp.Media;

using System;

/// <summary>
/// An image as an image service reads it.
/// </summary>
public interface IImageInfo
{
}

/// <summary>
/// A service that reads resources of some content types, such as an image decoder; a host hands
/// it in as a service of the context.
/// </summary>
/// <typeparam name="TResource">The kind of resource it reads.</typeparam>
public interface IResourceService<TResource>
{
    /// <summary>
    /// Tests whether the service reads resources of the content type.
    /// </summary>
    /// <param name="mimeType">The content type, such as image/webp.</param>
    Boolean SupportsType(String mimeType);
}
