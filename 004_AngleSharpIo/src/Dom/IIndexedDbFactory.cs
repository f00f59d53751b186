using AngleSharp.Dom;
using AngleSharp.Attributes;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Defines the interface for the indexed database factory. It corresponds
    /// to the indexedDB property of the global scope.
    /// </summary>
    public interface IIndexedDbFactory
    {
        /// <summary>
        /// Opens the database with the given name. If no database exists it is
        /// created with version 1 and without stores. Throws if the blocking
        /// request is used.
        /// </summary>
        /// <remarks>
        /// This overload is only meant to operate purely on memory.
        /// </remarks>
        /// <param name="name">The name of the database.</param>
        /// <returns>The opened database.</returns>
        IIndexedDbDatabase Open(String name);

        /// <summary>
        /// Opens the database with the given name and version. The version has
        /// to be higher than the version of an existing database, otherwise an
        /// exception is thrown. Throws if the blocking request is used.
        /// </summary>
        /// <remarks>
        /// This overload is only meant to operate purely on memory.
        /// </remarks>
        /// <param name="name">The name of the database.</param>
        /// <param name="version">The version of the database.</param>
        /// <returns>The opened database.</returns>
        IIndexedDbDatabase Open(String name, Int64 version);

        /// <summary>
        /// Opens the database with the given name and version. The optional
        /// upgrade handler must be used if the given version is greater than
        /// the existing version of a database with the same name. Throws if
        /// the blocking request is used.
        /// </summary>
        /// <remarks>
        /// This overload is only meant to operate purely on memory.
        /// </remarks>
        /// <param name="name">The name of the database.</param>
        /// <param name="version">The version of the database.</param>
        /// <param name="upgrade">The optional upgrade handler.</param>
        /// <returns>The opened database.</returns>
        IIndexedDbDatabase Open(String name, Int64 version, Action<IIndexedDbUpgradeTransaction> upgrade);

        /// <summary>
        /// Creates the request to open a database with the specified name.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <returns>The indexed database request.</returns>
        IIndexedDbRequest<IIndexedDbDatabase> OpenRequest(String name);

        /// <summary>
        /// Creates the request to open a database with the specified name and
        /// version. The version has to be higher than the version of an
        /// existing database with the same name.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <param name="version">The version of the database.</param>
        /// <returns>The indexed database request.</returns>
        IIndexedDbRequest<IIndexedDbDatabase> OpenRequest(String name, Int64 version);

        /// <summary>
        /// Creates the request to open a database with the specified name,
        /// version and upgrade handler. The optional upgrade handler must be
        /// used if the given version is greater than the existing version of
        /// a database with the same name.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <param name="version">The version of the database.</param>
        /// <param name="upgrade">The optional upgrade handler.</param>
        /// <returns>The indexed database request.</returns>
        IIndexedDbRequest<IIndexedDbDatabase> OpenRequest(String name, Int64 version, Action<IIndexedDbUpgradeTransaction> upgrade);

        /// <summary>
        /// Creates the request to open a database with the specified name,
        /// version, upgrade handler and blocking behavior. If another
        /// connection stays open and a request waits for unblocking then its
        /// blocked event is fired. The optional upgrade handler must be used
        /// if the given version is greater than the existing version of a
        /// database with the same name.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <param name="version">The version of the database.</param>
        /// <param name="upgrade">The optional upgrade handler.</param>
        /// <param name="waitForUnblock">The flag if users of the database should unblock requests.</param>
        /// <returns>The indexed database request.</returns>
        IIndexedDbRequest<IIndexedDbDatabase> OpenRequest(String name, Int64 version, Action<IIndexedDbUpgradeTransaction> upgrade, Boolean waitForUnblock);

        /// <summary>
        /// Tries to delete a database with a given name immediately. Returns
        /// the state of the database, and throws on requests to databases if
        /// unblocking is set to true.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <returns>Information if the database was deleted.</returns>
        Boolean DeleteDatabase(String name);

        /// <summary>
        /// Creates an indexed database request which tries to delete a
        /// specified database with a given name. If the name specifies an
        /// unknown database the operation is successful and has no effect.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <returns>The indexed database request.</returns>
        IIndexedDbRequest<Boolean> DeleteDatabaseRequest(String name);

        /// <summary>
        /// Creates an indexed database request which tries to delete a
        /// specified database with a given name. If the name specifies an
        /// unknown database the operation is successful and has no effect.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <param name="waitForUnblock">The flag if users of the database should unblock requests.</param>
        /// <returns>The indexed database request.</returns>
        IIndexedDbRequest<Boolean> DeleteDatabaseRequest(String name, Boolean waitForUnblock);
    }
}
