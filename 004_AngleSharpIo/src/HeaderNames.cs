namespace AngleSharp.Io
{
    using System;

    /// <summary>
    /// The names of the HTTP headers in use.
    /// </summary>
    public static class HeaderNames
    {
        /// <summary>
        /// The Age header.
        /// </summary>
        public static readonly String Age = "Age";

        /// <summary>
        /// The Authorization header.
        /// </summary>
        public static readonly String Authorization = "Authorization";

        /// <summary>
        /// The Cache-Control header.
        /// </summary>
        public static readonly String CacheControl = "Cache-Control";

        /// <summary>
        /// The Connection header.
        /// </summary>
        public static readonly String Connection = "Connection";

        /// <summary>
        /// The Content-Length header.
        /// </summary>
        public static readonly String ContentLength = "Content-Length";

        /// <summary>
        /// The Content-Location header.
        /// </summary>
        public static readonly String ContentLocation = "Content-Location";

        /// <summary>
        /// The Content-Type header.
        /// </summary>
        public static readonly String ContentType = "Content-Type";

        /// <summary>
        /// The Date header.
        /// </summary>
        public static readonly String Date = "Date";

        /// <summary>
        /// The ETag header.
        /// </summary>
        public static readonly String ETag = "ETag";

        /// <summary>
        /// The Expires header.
        /// </summary>
        public static readonly String Expires = "Expires";

        /// <summary>
        /// The If-Match header.
        /// </summary>
        public static readonly String IfMatch = "If-Match";

        /// <summary>
        /// The If-Modified-Since header.
        /// </summary>
        public static readonly String IfModifiedSince = "If-Modified-Since";

        /// <summary>
        /// The If-None-Match header.
        /// </summary>
        public static readonly String IfNoneMatch = "If-None-Match";

        /// <summary>
        /// The If-Unmodified-Since header.
        /// </summary>
        public static readonly String IfUnmodifiedSince = "If-Unmodified-Since";

        /// <summary>
        /// The Last-Modified header.
        /// </summary>
        public static readonly String LastModified = "Last-Modified";

        /// <summary>
        /// The Location header.
        /// </summary>
        public static readonly String Location = "Location";

        /// <summary>
        /// The Pragma header.
        /// </summary>
        public static readonly String Pragma = "Pragma";

        /// <summary>
        /// The Referer header.
        /// </summary>
        public static readonly String Referer = "Referer";

        /// <summary>
        /// The Set-Cookie header.
        /// </summary>
        public static readonly String SetCookie = "Set-Cookie";

        /// <summary>
        /// The User-Agent header.
        /// </summary>
        public static readonly String UserAgent = "User-Agent";

        /// <summary>
        /// The Vary header.
        /// </summary>
        public static readonly String Vary = "Vary";
    }
}
