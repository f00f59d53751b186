using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// The XMLHttpRequestUpload represents event information related to
    /// progress in uploading data to the server of a request.
    /// </summary>
    [DomName("XMLHttpRequestUpload")]
    public sealed class XmlHttpRequestUpload : XmlHttpRequestEventTarget
    {
    }
}
