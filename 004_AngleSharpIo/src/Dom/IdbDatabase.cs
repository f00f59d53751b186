namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom;
    using AngleSharp.Dom.Events;
    using System;
    using System.Linq;

    /// <summary>
    /// Represents a connection to an IndexedDB database.
    /// </summary>
    [DomName("IDBDatabase"), DomExposed("Window")]
    public sealed class IdbDatabase : EventTarget
    {
        #region Fields

        private readonly IWindow _window;
        private readonly IDocument _document;
        private readonly IdbScheduler _scheduler;
        private readonly IdbDatabaseData _data;

        private IdbTransaction? _upgrade;
        private Boolean _isClosed;
        private Int32 _transactions;

        #endregion

        #region Ctor

        internal IdbDatabase(IWindow window, IdbScheduler scheduler, IdbDatabaseData data)
        {
            _window = window;
            _document = window.Document;
            _scheduler = scheduler;
            _data = data;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of this database.
        /// </summary>
        [DomName("name")]
        public String Name => _data.Name;

        /// <summary>
        /// Gets the version of this database.
        /// </summary>
        [DomName("version")]
        public Int64 Version => _data.Version;

        /// <summary>
        /// Gets the names of the object stores in this database.
        /// </summary>
        [DomName("objectStoreNames")]
        public IStringList ObjectStoreNames
        {
            get
            {
                // The store map is shared by every connection to this database, so reads and
                // writes on it always hold the lock on the shared data.
                lock (_data)
                    return new IdbStringList(_data.Stores.Keys);
            }
        }

        /// <summary>
        /// Gets and sets the action to perform when this connection is aborted.
        /// </summary>
        [DomName("onabort")]
        public event DomEventHandler? Aborted
        {
            add { AddEventListener(EventNames.Abort, value, false); }
            remove { RemoveEventListener(EventNames.Abort, value, false); }
        }

        /// <summary>
        /// Gets and sets the action to perform when this connection is closed externally.
        /// </summary>
        [DomName("onclose")]
        public event DomEventHandler? Closed
        {
            add { AddEventListener("close", value, false); }
            remove { RemoveEventListener("close", value, false); }
        }

        /// <summary>
        /// Gets and sets the action to perform when a database error occurs.
        /// </summary>
        [DomName("onerror")]
        public event DomEventHandler? Failed
        {
            add { AddEventListener(EventNames.Error, value, false); }
            remove { RemoveEventListener(EventNames.Error, value, false); }
        }

        /// <summary>
        /// Gets and sets the action to perform when a version change transaction is initiated.
        /// </summary>
        [DomName("onversionchange")]
        public event DomEventHandler? VersionChanged
        {
            add { AddEventListener("versionchange", value, false); }
            remove { RemoveEventListener("versionchange", value, false); }
        }

        internal IWindow Window => _window;

        internal IdbScheduler Scheduler => _scheduler;

        internal IdbDatabaseData Data => _data;

        /// <summary>
        /// A connection counts as stale once its document is no longer the active document of its
        /// browsing context, or has no context at all.
        /// </summary>
        internal Boolean IsStale => _document.Context is null || _document.Context.Active != _document;

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new object store. Only possible during an upgrade process.
        /// </summary>
        /// <param name="name">The name of the object store.</param>
        /// <param name="options">The optional object store configuration.</param>
        /// <returns>The created object store.</returns>
        [DomName("createObjectStore")]
        public IdbObjectStore CreateObjectStore(String name, IdbObjectStoreParameters? options = null)
        {
            var transaction = GetUpgradeTransaction();
            // The key path is cloned first, so a script array arrives as an object array that
            // ToKeyPath can validate and turn into a string array.
            var keyPath = IdbKeys.ToKeyPath(IdbFactory.Clone(_window, options?.KeyPath));
            var autoIncrement = options?.AutoIncrement ?? false;

            // A key generator cannot fill a compound key path or an empty path (the value itself),
            // so both are refused when auto increment is requested.
            if (autoIncrement && (keyPath is String[] || (keyPath is String s && s.Length == 0)))
                throw new DomException(DomError.InvalidAccess);

            lock (_data)
            {
                if (_data.Stores.ContainsKey(name))
                    throw new DomException("ConstraintError");

                var store = new IdbStoreData(name, keyPath, autoIncrement);
                _data.Stores[name] = store;
                // The undo entry removes the store again if the upgrade transaction aborts, so an
                // aborted upgrade leaves the store map as it was.
                transaction.AddUndo(() => _data.Stores.Remove(name));
                transaction.AddToScope(name);
                return transaction.GetStore(name);
            }
        }

        /// <summary>
        /// Deletes an object store. Only possible during an upgrade process.
        /// </summary>
        /// <param name="name">The name of the object store.</param>
        [DomName("deleteObjectStore")]
        public void DeleteObjectStore(String name)
        {
            var transaction = GetUpgradeTransaction();

            lock (_data)
            {
                if (!_data.Stores.TryGetValue(name, out var store))
                    throw new DomException(DomError.NotFound);

                _data.Stores.Remove(name);
                // On abort the removed store object is put back as it was, data included.
                transaction.AddUndo(() => _data.Stores[name] = store);
                transaction.RemoveFromScope(name);
            }
        }

        /// <summary>
        /// Creates a transaction for a set of object stores.
        /// </summary>
        /// <param name="storeNames">The object stores involved in this transaction.</param>
        /// <param name="mode">The access mode. Either readonly or readwrite.</param>
        /// <param name="options">The chosen transaction parameters.</param>
        /// <returns>The transaction.</returns>
        [DomName("transaction")]
        public IdbTransaction Transaction(Object? storeNames, String? mode = null, Object? options = null)
        {
            // Normal transactions are refused while an upgrade is running on this connection, as
            // well as after Close.
            if (_isClosed || _upgrade is not null)
                throw new DomException(DomError.InvalidState);

            var names = ToNames(storeNames);
            var value = mode ?? "readonly";

            if (value != "readonly" && value != "readwrite")
                throw new ArgumentException($"The mode '{value}' can't be used.", nameof(mode));

            if (names.Length == 0)
                throw new DomException(DomError.InvalidAccess);

            lock (_data)
            {
                // Every named store must already exist; one unknown name fails the whole call with
                // NotFound.
                if (!names.All(_data.Stores.ContainsKey))
                    throw new DomException(DomError.NotFound);
            }

            return new IdbTransaction(this, names, value, null);
        }

        /// <summary>
        /// Closes this connection.
        /// </summary>
        [DomName("close")]
        public void Close()
        {
            // Closing twice is a no-op; the connection only leaves the shared data once its last
            // transaction has also finished.
            if (!_isClosed)
            {
                _isClosed = true;
                RemoveWhenDone();
            }
        }

        /// <summary>
        /// The counter keeps a closed connection registered until all transactions it started
        /// report back through Remove.
        /// </summary>
        internal void Add(IdbTransaction transaction) => _transactions++;

        internal void Remove(IdbTransaction transaction)
        {
            _transactions--;
            RemoveWhenDone();
        }

        private void RemoveWhenDone()
        {
            if (_isClosed && _transactions == 0)
                _data.Remove(this);
        }

        internal IdbTransaction BeginUpgrade(
            IdbOpenRequest request,
            Action revert,
            Action<Boolean> finished)
        {
            String[] names;

            lock (_data)
                names = _data.Stores.Keys.ToArray();

            // The upgrade transaction scopes every store present at its start and reports commit
            // or abort through the finished callback.
            _upgrade = new IdbTransaction(this, names, "versionchange", finished);
            // The revert action is registered first, so on abort the version is restored alongside
            // the store changes.
            _upgrade.AddUndo(revert);
            return _upgrade;
        }

        internal void EndUpgrade() => _upgrade = null;

        internal void NotifyVersionChange(Int64 oldVersion, Int64? newVersion)
        {
            // The event is posted, not raised inline, and is dropped if the connection closes
            // before it runs.
            _scheduler.Post(() =>
            {
                if (!_isClosed)
                    Dispatch(new IdbVersionChangeEvent("versionchange", oldVersion, newVersion));
            });
        }

        private IdbTransaction GetUpgradeTransaction()
        {
            if (_upgrade is null)
                throw new DomException(DomError.InvalidState);

            if (!_upgrade.IsActive)
                throw new DomException("TransactionInactiveError");

            return _upgrade;
        }


        private String[] ToNames(Object? storeNames)
        {
            if (storeNames is String name)
                return [name];

            if (storeNames is String[] names)
                return names;

            if (storeNames is IStringList list)
                return [.. list];

            // Other values are cloned into an object array; each entry must be a string, and
            // duplicate names collapse to one.
            if (IdbFactory.Clone(_window, storeNames) is Object[] items &&
                items.All(m => m is String) &&
                items.Cast<String>().Distinct() is { } unique)
                return [.. unique];

            throw new DomException(DomError.InvalidAccess);
        }

        #endregion
    }
}
