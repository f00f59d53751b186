namespace AngleSharp.Io.Network
{
    using System;

    /// <summary>
    /// This class contains known field name values for cookies.
    /// </summary>
    public static class CookieFieldNames
    {
        #region Fields

        /// <summary>
        /// The string for the comment field name.
        /// </summary>
        public static readonly String Comment = "Comment";

        /// <summary>
        /// The string for the comment URL field name.
        /// </summary>
        public static readonly String CommentUrl = "CommentURL";

        /// <summary>
        /// The string for the discard field name.
        /// </summary>
        public static readonly String Discard = "Discard";

        /// <summary>
        /// The string for the domain field name.
        /// </summary>
        public static readonly String Domain = "Domain";

        /// <summary>
        /// The string for the expires field name.
        /// </summary>
        public static readonly String Expires = "Expires";

        /// <summary>
        /// The string for the maximum age field name.
        /// </summary>
        public static readonly String MaxAge = "Max-Age";

        /// <summary>
        /// The string for the path field name.
        /// </summary>
        public static readonly String Path = "Path";

        /// <summary>
        /// The string for the port field name.
        /// </summary>
        public static readonly String Port = "Port";

        /// <summary>
        /// The string for the secure field name.
        /// </summary>
        public static readonly String Secure = "Secure";

        /// <summary>
        /// The string for the version field name.
        /// </summary>
        public static readonly String Version = "Version";

        /// <summary>
        /// The string for the HTTP only field name.
        /// </summary>
        public static readonly String HttpOnly = "HttpOnly";

        #endregion
    }
}
