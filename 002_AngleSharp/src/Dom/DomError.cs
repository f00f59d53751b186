namespace AngleSharp.Dom;

using AngleSharp.Attributes;

/// <summary>
/// The error codes of DOM exceptions.
/// </summary>
public enum DomError
{
    /// <summary>
    /// An index or offset is outside the allowed range.
    /// </summary>
    [DomName("INDEX_SIZE_ERR")]
    IndexSize = 1,
    /// <summary>
    /// The node cannot be inserted at this place of the tree.
    /// </summary>
    [DomName("HIERARCHY_REQUEST_ERR")]
    HierarchyRequest = 3,
    /// <summary>
    /// The node belongs to another document or tree.
    /// </summary>
    [DomName("WRONG_DOCUMENT_ERR")]
    WrongDocument = 4,
    /// <summary>
    /// A string contains characters that are not allowed.
    /// </summary>
    [DomName("INVALID_CHARACTER_ERR")]
    InvalidCharacter = 5,
    /// <summary>
    /// The object cannot be changed.
    /// </summary>
    [DomName("NO_MODIFICATION_ALLOWED_ERR")]
    NoModificationAllowed = 7,
    /// <summary>
    /// The object is not where it was looked for.
    /// </summary>
    [DomName("NOT_FOUND_ERR")]
    NotFound = 8,
    /// <summary>
    /// The operation is not supported.
    /// </summary>
    [DomName("NOT_SUPPORTED_ERR")]
    NotSupported = 9,
    /// <summary>
    /// The attribute already belongs to another element.
    /// </summary>
    [DomName("INUSE_ATTRIBUTE_ERR")]
    InUse = 10,
    /// <summary>
    /// The object is in a state that does not allow the operation.
    /// </summary>
    [DomName("INVALID_STATE_ERR")]
    InvalidState = 11,
    /// <summary>
    /// A string does not match the expected pattern.
    /// </summary>
    [DomName("SYNTAX_ERR")]
    Syntax = 12,
    /// <summary>
    /// The object cannot be changed in this way.
    /// </summary>
    [DomName("INVALID_MODIFICATION_ERR")]
    InvalidModification = 13,
    /// <summary>
    /// The operation is not allowed by the rules of namespaces.
    /// </summary>
    [DomName("NAMESPACE_ERR")]
    Namespace = 14,
    /// <summary>
    /// The object does not allow this access.
    /// </summary>
    [DomName("INVALID_ACCESS_ERR")]
    InvalidAccess = 15,
    /// <summary>
    /// The type of the object does not match the expected type.
    /// </summary>
    [DomName("TYPE_MISMATCH_ERR")]
    TypeMismatch = 17,
    /// <summary>
    /// The operation is not allowed for security reasons.
    /// </summary>
    [DomName("SECURITY_ERR")]
    Security = 18,
    /// <summary>
    /// A network error occurred.
    /// </summary>
    [DomName("NETWORK_ERR")]
    Network = 19,
    /// <summary>
    /// The operation was aborted.
    /// </summary>
    [DomName("ABORT_ERR")]
    Abort = 20,
    /// <summary>
    /// The given URL does not match another URL.
    /// </summary>
    [DomName("URL_MISMATCH_ERR")]
    UrlMismatch = 21,
    /// <summary>
    /// The storage quota was exceeded.
    /// </summary>
    [DomName("QUOTA_EXCEEDED_ERR")]
    QuotaExceeded = 22,
    /// <summary>
    /// The operation timed out.
    /// </summary>
    [DomName("TIMEOUT_ERR")]
    Timeout = 23,
    /// <summary>
    /// The node is of a type that the operation does not take.
    /// </summary>
    [DomName("INVALID_NODE_TYPE_ERR")]
    InvalidNodeType = 24,
    /// <summary>
    /// The object cannot be cloned.
    /// </summary>
    [DomName("DATA_CLONE_ERR")]
    DataClone = 25,
}
