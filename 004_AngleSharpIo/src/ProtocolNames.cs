namespace AngleSharp.Io
{
    using System;

    /// <summary>
    /// The URL schemes in use, without colon, as Url.Scheme gives them.
    /// </summary>
    public static class ProtocolNames
    {
        /// <summary>
        /// The file scheme.
        /// </summary>
        public static readonly String File = "file";

        /// <summary>
        /// The http scheme.
        /// </summary>
        public static readonly String Http = "http";

        /// <summary>
        /// The https scheme.
        /// </summary>
        public static readonly String Https = "https";
    }
}
