namespace AngleSharp.Io
{
    /// <summary>
    /// The HTTP methods that requests use; the name in upper case is the method token.
    /// </summary>
    public enum HttpMethod
    {
        /// <summary>
        /// GET.
        /// </summary>
        Get,
        /// <summary>
        /// HEAD.
        /// </summary>
        Head,
        /// <summary>
        /// POST.
        /// </summary>
        Post,
        /// <summary>
        /// OPTIONS.
        /// </summary>
        Options,
        /// <summary>
        /// TRACE.
        /// </summary>
        Trace,
        /// <summary>
        /// PUT.
        /// </summary>
        Put,
        /// <summary>
        /// DELETE.
        /// </summary>
        Delete,
    }
}
