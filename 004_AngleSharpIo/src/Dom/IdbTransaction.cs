namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Dom;
    using AngleSharp.Dom.Events;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a transaction against an IndexedDB database.
    /// </summary>
    [DomName("IDBTransaction")]
    [DomExposed("Window")]
    public sealed class IdbTransaction : EventTarget
    {
        #region Constants

        /// <summary>
        /// Mode strings; any value other than ReadOnly counts as writable in IsWritable.
        /// </summary>
        internal const String ReadOnly = "readonly";
        internal const String ReadWrite = "readwrite";
        internal const String VersionChange = "versionchange";
        internal const String InactiveError = "TransactionInactiveError";

        #endregion

        #region Fields

        private readonly HashSet<String> _scope;
        private readonly Queue<KeyValuePair<IdbRequest, Func<Object>>> _operations = new Queue<KeyValuePair<IdbRequest, Func<Object>>>();
        private readonly Dictionary<String, IdbObjectStore> _stores = new Dictionary<String, IdbObjectStore>(StringComparer.Ordinal);
        private readonly Action<Boolean> _finished;
        private readonly List<Action> _undo = new List<Action>();

        private Boolean _isActive = true;
        private Boolean _isRunning;
        private Boolean _isCreating = true;
        private Boolean _isFinished;

        private Exception _error;

        #endregion

        #region Construction

        /// <summary>
        /// Registers with the database and its data before scheduling anything, so Finish can
        /// always remove the transaction from both.
        /// </summary>
        internal IdbTransaction(IdbDatabase database, String[] names, String mode, Action<Boolean> finished)
        {
            Database = database;
            Mode = mode;
            _scope = new HashSet<String>(names, StringComparer.Ordinal);
            _finished = finished;
            database.Add(this);

            // A versionchange transaction starts at once and leaves creation immediately. Its
            // operations can run as soon as they are queued, and it ends on its own once nothing
            // is queued.
            if (mode == VersionChange)
            {
                IsStarted = true;
                _isActive = false;
                _isCreating = false;
                database.Data.Add(this);
            }
            else
            {
                database.Data.Add(this);
                // EndCreation runs later on the scheduler. Until then the transaction stays active
                // and cannot auto-complete on an empty queue, so requests made right after
                // creation are still accepted.
                database.Scheduler.Post(EndCreation);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Gets or sets the handler for committed transactions.
        /// </summary>
        [DomName("oncomplete")]
        public event DomEventHandler Completed
        {
            add { AddEventListener("complete", value, false); }
            remove { RemoveEventListener("complete", value, false); }
        }

        /// <summary>
        /// Gets or sets the handler for rolled back transactions.
        /// </summary>
        [DomName("onabort")]
        public event DomEventHandler Aborted
        {
            add { AddEventListener("abort", value, false); }
            remove { RemoveEventListener("abort", value, false); }
        }

        /// <summary>
        /// Gets or sets the handler for failed transactions.
        /// </summary>
        [DomName("onerror")]
        public event DomEventHandler Failed
        {
            add { AddEventListener("error", value, false); }
            remove { RemoveEventListener("error", value, false); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the database the transaction works against.
        /// </summary>
        [DomName("db")]
        public IdbDatabase Database
        {
            get;
        }

        /// <summary>
        /// Gets the transaction mode.
        /// </summary>
        [DomName("mode")]
        public String Mode
        {
            get;
        }

        /// <summary>
        /// Gets the transaction error, if any.
        /// </summary>
        [DomName("error")]
        public Object Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Gets the object store names in scope.
        /// </summary>
        [DomName("objectStoreNames")]
        public IStringList ObjectStoreNames
        {
            get { return new IdbStringList(_scope); }
        }

        internal IWindow Window => Database.Window;

        internal IdbDatabaseData Data => Database.Data;

        internal Boolean IsActive => _isActive;

        internal Boolean IsStarted
        {
            get; private set;
        }

        internal Boolean IsWritable => Mode != ReadOnly;

        #endregion

        #region Methods

        /// <summary>
        /// Gets an object store represented by the transaction.
        /// </summary>
        /// <param name="name">The name of the object store.</param>
        /// <returns>The object store.</returns>
        [DomName("objectStore")]
        public IdbObjectStore ObjectStore(String name)
        {
            // Store objects are only handed out while the transaction has not finished or rolled
            // back.
            if (_isFinished)
                throw new DomException(DomError.InvalidState);

            if (!_scope.Contains(name))
                throw new DomException(DomError.NotFound);

            return GetStore(name);
        }

        /// <summary>
        /// Cancels the transaction.
        /// </summary>
        [DomName("abort")]
        public void Abort()
        {
            if (_isFinished)
                throw new DomException(DomError.InvalidState);

            Fail(null);
        }

        /// <summary>
        /// Completes the transaction.
        /// </summary>
        [DomName("commit")]
        public void Commit()
        {
            // Commit is only allowed while active. Clearing _isCreating lets Next complete an
            // empty transaction without waiting for EndCreation.
            if (_isFinished || !_isActive)
                throw new DomException(DomError.InvalidState);

            _isActive = false;
            _isCreating = false;
            Next();
        }

        internal IdbObjectStore GetStore(String name)
        {
            if (_stores.TryGetValue(name, out var store) == false)
            {
                // Store data is shared between transactions, so the lookup happens under the same
                // lock the operations and undo use.
                lock (Data)
                {
                    if (Data.Stores.TryGetValue(name, out var data) == false)
                        throw new DomException(DomError.NotFound);

                    store = new IdbObjectStore(this, data);
                }

                // Cached per name so repeated ObjectStore calls return the same store object.
                _stores[name] = store;
            }

            return store;
        }

        internal void AddToScope(String name) => _scope.Add(name);

        internal void RemoveFromScope(String name)
        {
            _scope.Remove(name);

            // A store already handed out is marked deleted so later use of it can be detected.
            if (_stores.TryGetValue(name, out var store))
            {
                store.MarkDeleted();
                _stores.Remove(name);
            }
        }

        /// <summary>
        /// Records the inverse of a change so a later failure can restore
        /// the database to the snapshot observed when the transaction
        /// started. The log is discarded when the transaction ends
        /// normally.
        /// </summary>
        internal void AddUndo(Action undo) => _undo.Add(undo);

        /// <summary>
        /// Determines whether the transaction must run after another one:
        /// transactions whose scope does not overlap in a way that needs
        /// serialization may run in parallel.
        /// </summary>
        internal Boolean ConflictsWith(IdbTransaction other)
        {
            // Two read-only transactions never conflict, whatever their scopes. Otherwise any
            // shared store name forces ordering.
            if (!IsWritable && !other.IsWritable)
                return false;

            return _scope.Overlaps(other._scope);
        }

        internal void Start()
        {
            IsStarted = true;
            // Next is posted instead of called, so requests queued before start run from the
            // scheduler.
            Database.Scheduler.Post(Next);
        }

        internal IdbRequest Request(Object source, Func<Object> operation)
        {
            var request = new IdbRequest(Window, source, this);
            Enqueue(request, operation);
            return request;
        }

        internal void Enqueue(IdbRequest request, Func<Object> operation)
        {
            _operations.Enqueue(new KeyValuePair<IdbRequest, Func<Object>>(request, operation));
            Next();
        }

        /// <summary>
        /// Dispatches an event by script during which the transaction
        /// remains active, as required by the spec for success and
        /// completion handlers.
        /// </summary>
        internal void RunDuringEvent(Action dispatch)
        {
            // A finished transaction stays inactive even while the event is dispatched.
            _isActive = !_isFinished;

            try
            {
                dispatch();
            }
            catch (Exception)
            {
                // A handler that throws aborts the transaction, as IndexedDB says.
                Fail(new DomException(DomError.Abort));
            }
            finally
            {
                _isActive = false;
            }

            // The callback may have queued further operations
            Next();
        }

        /// <summary>
        /// Fail is idempotent and a null error means an explicit abort. Undo runs synchronously,
        /// before any abort event.
        /// </summary>
        internal void Fail(Exception error)
        {
            if (_isFinished)
                return;

            _isFinished = true;
            _isActive = false;
            _error = error;

            // Undo all change made, last change first
            lock (Data)
            {
                // Reverse order restores each value to what it was before the earliest change.
                for (var i = _undo.Count - 1; i >= 0; i--)
                    _undo[i]();
            }

            // Cleared so a failed transaction can never replay the undo log.
            _undo.Clear();

            // Requests queued but not yet started will never succeed
            while (_operations.Count > 0)
            {
                // Each pending request gets its own posted Abort error; its operation is dropped
                // without running.
                var (request, _) = _operations.Dequeue();
                Database.Scheduler.Post(() => FailAborted(request));
            }

            // Posted after the request errors, so the abort event comes after them in posting
            // order.
            Database.Scheduler.Post(() => Finish(false, "abort"));
        }

        private void EndCreation()
        {
            _isCreating = false;
            _isActive = false;
            Next();
        }

        private void Next()
        {
            // Three reasons to wait: the transaction already ended, a request is in flight
            // (requests run one at a time), or it is still in creation with nothing queued, where
            // finishing now would commit too early.
            if (_isFinished || _isRunning || (_isCreating && _operations.Count == 0))
                return;

            if (_operations.Count > 0)
            {
                // Before Start the operations simply stay queued; Start posts Next to pick them
                // up.
                if (IsStarted)
                {
                    // Set before posting so that nested Next calls cannot dispatch a second
                    // request.
                    _isRunning = true;
                    var (request, operation) = _operations.Dequeue();
                    Database.Scheduler.Post(() => Run(request, operation));
                }
            }
            else if (!_isActive)
            {
                // The queue is empty and no script can add more, so the transaction commits. The
                // undo log is dropped because the changes are now kept.
                _isFinished = true;
                _undo.Clear();
                Database.Scheduler.Post(() => Finish(true, "complete"));
            }
        }

        private void Run(IdbRequest request, Func<Object> operation)
        {
            // _isRunning must be reset here too, or Next would refuse to proceed.
            if (_isFinished)
            {
                // The transaction rolled back while this request was
                // queued, so it never runs against the database.
                _isRunning = false;
                FailAborted(request);
                return;
            }

            Exception error = null;

            try
            {
                lock (Data)
                {
                    // Only a DomException becomes the request's error; the lock keeps the
                    // operation atomic against other transactions.
                    request.SetResult(operation());
                }
            }
            catch (DomException ex)
            {
                error = ex;
                request.SetError(ex);
            }

            var handled = false;

            // Active during the success or error handler, so the handler can queue further
            // requests on this transaction.
            _isActive = true;

            try
            {
                // Simulate a synchronous DOM event during which the user
                // code may work with the result or shape the error
                // handling.
                if (error == null)
                    request.Dispatch(new Event("success"));
                else
                    handled = request.FireError();
            }
            catch (Exception)
            {
                // A handler that throws aborts the transaction with an AbortError, as IndexedDB
                // says.
                Fail(new DomException(DomError.Abort));
                return;
            }
            finally
            {
                _isActive = false;
                _isRunning = false;
            }

            if (error != null)
            {
                // The error bubbles from the request to the
                // transaction and finally the database; any handler
                // canceling it prevents the abortion.
                handled |= PassOn("error", bubbles: true, cancelable: true);

                // No handler on the request, transaction or database prevented the default, so the
                // whole transaction rolls back.
                if (!handled)
                {
                    Fail(error);
                    return;
                }
            }

            Next();
        }

        private void FailAborted(IdbRequest request)
        {
            // The request's AbortError bubbles on to the transaction and the database.
            request.SetError(new DomException(DomError.Abort));
            request.FireError();
            PassOn("error", bubbles: true, cancelable: true);
        }

        private Boolean PassOn(String type, Boolean bubbles, Boolean cancelable)
        {
            // Two separate events are dispatched, one to the transaction and one to the database.
            // The result is true if either had its default prevented.
            var transactionEvent = new Event(type, bubbles, cancelable);
            Dispatch(transactionEvent);
            var databaseEvent = new Event(type, bubbles, cancelable);
            Database.Dispatch(databaseEvent);
            return transactionEvent.IsDefaultPrevented || databaseEvent.IsDefaultPrevented;
        }

        private void Finish(Boolean isCommitted, String type)
        {
            try
            {
                // Only the abort event goes to the database as well; the complete event reaches
                // the transaction alone.
                if (isCommitted)
                    Dispatch(new Event(type));
                else
                    PassOn(type, bubbles: true, cancelable: false);
            }
            finally
            {
                // Runs in finally so cleanup and the callback happen even if a handler throws. The
                // callback receives true only for a commit.
                Data.Remove(this);
                Database.Remove(this);
                _finished?.Invoke(isCommitted);
            }
        }

        #endregion

    }
}
