namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An error of a DOM operation.
/// </summary>
[DomName("DOMException")]
public interface IDomException
{
    /// <summary>
    /// Gets the code.
    /// </summary>
    [DomName("code")]
    Int32 Code { get; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    [DomName("name")]
    String Name { get; }

    /// <summary>
    /// Gets the message.
    /// </summary>
    [DomName("message")]
    String Message { get; }
}
