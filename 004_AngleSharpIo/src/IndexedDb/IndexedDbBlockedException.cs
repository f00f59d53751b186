namespace AngleSharp.Io.IndexedDb
{
    using System;

    /// <summary>
    /// Raised when a new version error should be fired on a database.
    /// </summary>
    sealed class IndexedDbBlockedException : InvalidOperationException
    {
        #region ctor

        /// <summary>
        /// Derives from InvalidOperationException, so handlers catching that type also catch this
        /// one.
        /// </summary>
        public IndexedDbBlockedException(String message)
            : base(message)
        {
        }

        #endregion
    }
}
