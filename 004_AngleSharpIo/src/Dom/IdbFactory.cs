/*
 * One IdbFactory is created lazily per window and cached, and every factory whose context resolves
 * to the same storage owner shares one IdbStorage. Open and DeleteDatabase return a request at
 * once, look up the database data for the window's origin and name, and enqueue Connect or Delete
 * on that data with a done callback. Connect either fails, succeeds at the current version, or
 * notifies other connections, waits until they close and runs Upgrade. Upgrade drives a
 * versionchange transaction whose finish callback ends the request. Each ending goes through
 * Finish, which calls done even when the dispatch throws.
 */
namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom;
    using AngleSharp.Dom.Events;
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents the IndexedDB factory for the context's origin.
    /// </summary>
    /// <remarks>
    /// https://w3c.github.io/IndexedDB
    /// </remarks>
    [DomName("IDBFactory"), DomExposed("Window")]
    public sealed class IdbFactory
    {
        #region Statics

        /// <summary>
        /// Keyed weakly on the window, so a window keeps its single factory for as long as the
        /// window itself is alive.
        /// </summary>
        private static readonly ConditionalWeakTable<IWindow, IdbFactory> Factories = new();
        /// <summary>
        /// Keyed by the provider service or, without one, by the browsing context, so windows
        /// sharing that owner also share the same database data.
        /// </summary>
        private static readonly ConditionalWeakTable<Object, IdbStorage> Storages = new();

        #endregion

        #region Fields

        private readonly IWindow _window;
        private readonly IdbStorage _storage;
        private readonly IdbScheduler _scheduler;

        #endregion

        #region Ctor

        private IdbFactory(IWindow window, IdbStorage storage)
        {
            _window = window;
            _storage = storage;
            // Each connection this factory creates receives this scheduler, so its versionchange
            // notices are posted through the same scheduler as the open and delete steps.
            _scheduler = new IdbScheduler(window);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The origin partitions storage: GetOrCreate and GetAll only see databases filed under it.
        /// </summary>
        private String Origin => LockManager.GetOrigin(_window);

        #endregion

        #region Methods

        /// <summary>
        /// Opens a connection to a database.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <param name="version">The optional version.</param>
        /// <returns>The endeavor of opening a database connection.</returns>
        [DomName("open")]
        public IdbOpenRequest Open(String name, Double? version = null)
        {
            if (version is not null &&
                (Double.IsNaN(version.Value) || version.Value < 1))
                throw new ArgumentOutOfRangeException(nameof(version));

            var request = new IdbOpenRequest(_window);
            // A null name becomes the empty string, so null and "" address the same database.
            var data = _storage.GetOrCreate(Origin, name ?? String.Empty);
            // Connect runs only when the data's queue calls back, so the caller gets a pending
            // request and learns the outcome through its events.
            data.EnqueueConnecting(_scheduler, done => Connect(request, data, version is null ? null : (Int64)version, done));
            return request;
        }

        /// <summary>
        /// Deletes a database and all its files.
        /// </summary>
        /// <param name="name">The name of the database.</param>
        /// <returns>The endeavor of deleting the given database.</returns>
        [DomName("deleteDatabase")]
        public IdbOpenRequest DeleteDatabase(String name)
        {
            var request = new IdbOpenRequest(_window);
            var data = _storage.GetOrCreate(Origin, name ?? String.Empty);
            // Deletion waits in the same queue as opens of this database, so it runs in order with
            // them.
            data.EnqueueConnecting(_scheduler, done => Delete(request, data, done));
            return request;
        }

        /// <summary>
        /// Gets the name/version pairs for the databases in this origin.
        /// </summary>
        /// <returns>The information for each database.</returns>
        [DomName("databases")]
        public Task<Object[]> Databases() =>
            Task.FromResult(_storage.GetAll(Origin)
                .Select(m => new System.Collections.Generic.Dictionary<String, Object?>
                {
                    ["name"] = m.Name,
                    ["version"] = (Double)m.Version
                })
                .ToArray<Object>());

        /// <summary>
        /// Compares two values as keys.
        /// </summary>
        /// <param name="first">The first value (key).</param>
        /// <param name="second">The second value (key).</param>
        /// <returns>A negative value, zero or a positive value.</returns>
        [DomName("cmp")]
        public Int32 Cmp(Object first, Object second)
        {
            // Both arguments are cloned and converted first; an invalid key throws DataError here
            // instead of comparing.
            var a = IdbKeys.ToKey(Clone(_window, first));
            var b = IdbKeys.ToKey(Clone(_window, second));
            // Math.Sign reduces the result to -1, 0 or 1, since ordinal string comparison can
            // return any magnitude.
            return Math.Sign(IdbKeys.Compare(a, b));
        }

        #endregion

        #region Open request

        /// <summary>
        /// Opens a database connection once the connection queue reaches
        /// this request.
        /// </summary>
        private void Connect(
            IdbOpenRequest request,
            IdbDatabaseData data,
            Int64? version,
            Action done)
        {
            // Without a requested version the target is the stored version, but at least 1. For
            // example, stored 0 gives target 1 and an upgrade; stored 3 with a request for 2
            // fails; stored 3 with a request for 3 or none succeeds without an upgrade.
            var target = version ?? Math.Max(data.Version, 1L);
            if (target < data.Version)
            {
                Fail(request, new DomException("VersionError"), done);
                return;
            }

            var connection = new IdbDatabase(_window, _scheduler, data);
            // The connection is registered before the version check, so it is counted among the
            // data's connections on both the success path and the upgrade path.
            data.Add(connection);

            if (target == data.Version)
            {
                Succeed(request, connection, done);
                return;
            }

            // This value is captured before Upgrade overwrites data.Version, and is reused for the
            // events and for the revert action.
            var oldVersion = data.Version;

            foreach (var existing in data.GetOpenConnections(connection).ToArray())
                existing.NotifyVersionChange(oldVersion, target);

            // The open connections are checked again in a later scheduled step. If any are still
            // open, the request gets blocked and then waits for them to close.
            _scheduler.Post(() =>
            {
                if (data.GetOpenConnections(connection).Length != 0)
                    request.Dispatch(new IdbVersionChangeEvent("blocked", oldVersion, target));

                data.WhenOthersClosed(connection, () => _scheduler.Post(() =>
                    Upgrade(request, data, connection, oldVersion, target, done)));
            });
        }

        private void Upgrade(
            IdbOpenRequest request,
            IdbDatabaseData data,
            IdbDatabase connection,
            Int64 oldVersion,
            Int64 version,
            Action done)
        {
            // The data is locked because IdbDatabase reads and writes the same data under this
            // lock.
            lock (data)
                data.Version = version;

            // The revert action restores the old version if the transaction is rolled back. The
            // finish callback clears the upgrade state so Transaction calls work again. It then
            // either succeeds or closes the connection and fails with AbortError.
            var transaction = connection.BeginUpgrade(request,
                () => data.Version = oldVersion,
                isCommitted =>
                {
                    connection.EndUpgrade();
                    request.Transaction = null;

                    if (isCommitted)
                    {
                        Succeed(request, connection, done);
                    }
                    else
                    {
                        connection.Close();
                        Fail(request, new DomException(DomError.Abort), done);
                    }
                });

            // Transaction and result are set before upgradeneeded is dispatched, so handlers can
            // reach the connection and call CreateObjectStore, which needs an active upgrade
            // transaction.
            request.Transaction = transaction;
            request.SetResult(connection);

            transaction.RunDuringEvent(() =>
                request.Dispatch(new IdbVersionChangeEvent("upgradeneeded", oldVersion, version)));
        }

        private void Delete(
            IdbOpenRequest request,
            IdbDatabaseData data,
            Action done)
        {
            var oldVersion = data.Version;

            // Passing null means no connection is excluded, and the null new version marks the
            // notice as a deletion.
            foreach (var existing in data.GetOpenConnections(null).ToArray())
                existing.NotifyVersionChange(oldVersion, null);

            _scheduler.Post(() =>
            {
                if (data.GetOpenConnections(null).Length != 0)
                    request.Dispatch(new IdbVersionChangeEvent("blocked", oldVersion, null));

                data.WhenOthersClosed(null, () => _scheduler.Post(() =>
                {
                    // The store contents are cleared only after all connections have closed. The
                    // result is the script undefined value, or null when no cloner service exists.
                    data.Clear();
                    request.SetResult(GetUndefined(_window));
                    Finish(done, () => request.Dispatch(
                        new IdbVersionChangeEvent("success", oldVersion, null)));
                }));
            });
        }

        private static void Succeed(
            IdbOpenRequest request,
            IdbDatabase connection,
            Action done)
        {
            request.SetResult(connection);
            // The success event carries no versions, unlike the success event that ends a
            // deletion.
            Finish(done, () => request.Dispatch(new Event("success")));
        }

        private static void Fail(
            IdbOpenRequest request,
            Exception error,
            Action done)
        {
            request.SetError(error);
            Finish(done, () => request.FireError());
        }

        /// <summary>
        /// Runs the dispatch and always releases the queue afterwards.
        /// </summary>
        private static void Finish(
            Action done,
            Action dispatch)
        {
            try
            {
                dispatch();
            }
            finally
            {
                // Calling done in finally releases the queue even when a handler throws, so later
                // requests for this database are not stalled.
                done();
            }
        }

        #endregion

        #region Key conversion

        internal static IdbFactory? For(IWindow window)
        {
            var context = window?.Document?.Context;

            // A window without a document or context has no factory and gets null.
            if (context is null)
                return null;

            var owner = context.GetService<IIndexedDbProviderFactory>() ?? (Object)context;

            // GetValue runs the factory only on the first lookup for a window, so the storage
            // owner is resolved once per window.
            return Factories.GetValue(window!, key => new IdbFactory(key, Storages.GetValue(owner, _ => new IdbStorage())));
        }

        internal static Object? Clone(IWindow? window, Object? value)
        {
            var cloner = window?.Document?.Context?.GetService<IScriptValueCloner>();
            // Without a cloner service the value is returned unchanged.
            return cloner is null ? value : cloner.Clone(value);
        }

        internal static Object? GetUndefined(IWindow? window) =>
            window?.Document?.Context?.GetService<IScriptValueCloner>()?.Undefined;

        #endregion
    }
}
