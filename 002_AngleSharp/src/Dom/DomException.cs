/*
 * Gives each DOM error a standard name and a fixed English message. The constructor that takes a
 * DomError derives both from the code. The constructor that takes a name works the other way: it
 * searches the DomError values for the code whose name matches. The explicit IDomException.Code
 * exposes the code as its integer value.
 */
namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;

/// <summary>
/// An error raised by a DOM operation.
/// </summary>
[DomName("DOMException")]
public class DomException : Exception, IDomException
{
    /// <summary>
    /// Creates a new exception with the given error code.
    /// </summary>
    /// <param name="code">The error code.</param>
    public DomException(DomError code)
        : base(GetMessage(code))
    {
        Code = code;
        // A code with no arm of its own, such as DomError.Syntax, gets the name "SyntaxError" here
        // and the pattern message from GetMessage.
        Name = GetName(code);
    }

    /// <summary>
    /// Creates a new exception with the given DOM name, such as "DataError"; its code is the
    /// one of that name, or 0 for a name that has none.
    /// </summary>
    /// <param name="name">The name of the error.</param>
    public DomException(String name)
        : base(name)
    {
        // Array.Find walks the values in Enum.GetValues order and keeps the first one whose
        // GetName equals the given name, compared case-sensitively. If no value matches, it
        // returns default(DomError), which is 0. Every unlisted value maps to "SyntaxError", so
        // that name resolves to whichever unlisted value comes first in that order.
        Code = Array.Find(Enum.GetValues<DomError>(), code => GetName(code) == name);
        // The name is stored as given, and it is also the exception's message, so the text is
        // never replaced by one from GetMessage.
        Name = name;
    }

    /// <summary>
    /// Gets the error code.
    /// </summary>
    [DomName("code")]
    public DomError Code { get; }

    /// <summary>
    /// Gets the name of the error.
    /// </summary>
    [DomName("name")]
    public String Name { get; }

    /// <summary>
    /// Casts the enum to its underlying number, so a caller that only sees the interface reads the
    /// same numeric code.
    /// </summary>
    Int32 IDomException.Code => (Int32)Code;

    /// <summary>
    /// The default arm covers DomError.Syntax and any other value without an arm, including
    /// undefined numbers.
    /// </summary>
    private static String GetName(DomError code) => code switch
    {
        DomError.InvalidCharacter => "InvalidCharacterError",
        DomError.NotFound => "NotFoundError",
        DomError.NotSupported => "NotSupportedError",
        DomError.IndexSize => "IndexSizeError",
        DomError.HierarchyRequest => "HierarchyRequestError",
        DomError.InUse => "InUseAttributeError",
        DomError.InvalidState => "InvalidStateError",
        DomError.Namespace => "NamespaceError",
        DomError.WrongDocument => "WrongDocumentError",
        DomError.InvalidNodeType => "InvalidNodeTypeError",
        DomError.InvalidModification => "InvalidModificationError",
        DomError.InvalidAccess => "InvalidAccessError",
        DomError.Security => "SecurityError",
        DomError.Abort => "AbortError",
        DomError.QuotaExceeded => "QuotaExceededError",
        DomError.Timeout => "TimeoutError",
        DomError.NoModificationAllowed => "NoModificationAllowedError",
        DomError.TypeMismatch => "TypeMismatchError",
        DomError.Network => "NetworkError",
        DomError.UrlMismatch => "URLMismatchError",
        DomError.DataClone => "DataCloneError",
        _ => "SyntaxError",
    };

    /// <summary>
    /// Lists the same codes as GetName, so a code falls to the default arm in both switches or in
    /// neither. For example, DomError.Syntax gets "SyntaxError" and the pattern message.
    /// </summary>
    private static String GetMessage(DomError code) => code switch
    {
        DomError.InvalidCharacter => "The string contains invalid characters.",
        DomError.NotFound => "The object could not be found here.",
        DomError.NotSupported => "The operation is not supported.",
        DomError.IndexSize => "The index is not in the allowed range.",
        DomError.HierarchyRequest => "The operation would yield an incorrect node tree.",
        DomError.InUse => "The attribute is in use by another element.",
        DomError.InvalidState => "The object is in an invalid state.",
        DomError.Namespace => "The operation is not allowed by namespaces in XML.",
        DomError.WrongDocument => "The node belongs to another document or tree.",
        DomError.InvalidNodeType => "The node is of a type that the operation does not take.",
        DomError.InvalidModification => "The object can not be modified in this way.",
        DomError.InvalidAccess => "The object does not support the operation or argument.",
        DomError.Security => "The operation is insecure.",
        DomError.Abort => "The operation was aborted.",
        DomError.QuotaExceeded => "The quota has been exceeded.",
        DomError.Timeout => "The operation timed out.",
        DomError.NoModificationAllowed => "The object can not be modified.",
        DomError.TypeMismatch => "The type of the object does not match the expected type.",
        DomError.Network => "A network error occurred.",
        DomError.UrlMismatch => "The given URL does not match another URL.",
        DomError.DataClone => "The object can not be cloned.",
        _ => "The string did not match the expected pattern.",
    };
}
