/*
 * Keeps IndexedDB object stores, indexes, requests and their databases in memory. IdbObjectStore
 * and IdbIndex are the script-facing wrappers. They check store and transaction state when called
 * and hand the actual read or write to Transaction.Request as a lambda over the sorted record
 * lists in IdbStoreData and IdbIndexData. Every change registers an undo action with the
 * transaction, so the transaction can reverse it. IdbStorage finds databases by origin and name.
 * IdbDatabaseData runs connection attempts one at a time and starts waiting transactions that do
 * not conflict with earlier ones. IdbScheduler runs posted callbacks on the document's event loop
 * or on a chain of tasks.
 */
namespace AngleSharp.Io.Dom;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

[DomName("IDBObjectStore")]
[DomExposed("Window")]
public sealed class IdbObjectStore
{
    /// <summary>
    /// Error names passed to DomException by several checks below.
    /// </summary>
    private const string ConstraintError = "ConstraintError";
    private const string ReadOnlyError = "ReadOnlyError";

    /// <summary>
    /// Holds the records, key generator and index definitions; this wrapper adds only an
    /// index-wrapper cache and the deleted flag.
    /// </summary>
    private readonly IdbStoreData _data;
    /// <summary>
    /// Makes repeated Index calls for one name return the same wrapper. Index adds entries and
    /// DeleteIndex drops them.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, IdbIndex> _indexes = new System.Collections.Generic.Dictionary<string, IdbIndex>(System.StringComparer.Ordinal);
    /// <summary>
    /// Set by MarkDeleted. From then on, EnsureActive, Index and EnsureUpgrade throw
    /// InvalidStateError.
    /// </summary>
    private bool _isDeleted;

    internal IdbObjectStore(IdbTransaction transaction, IdbStoreData data)
    {
        Transaction = transaction;
        _data = data;
    }

    [DomName("name")]
    public string Name => _data.Name;

    [DomName("keyPath")]
    public object KeyPath => _data.KeyPath;

    [DomName("autoIncrement")]
    public bool IsAutoIncrement => _data.AutoIncrement;

    [DomName("transaction")]
    public IdbTransaction Transaction { get; }

    [DomName("indexNames")]
    public IStringList IndexNames
    {
        get
        {
            // The transaction's Data object is the lock for index definitions, here and in Index,
            // CreateIndex and DeleteIndex.
            lock (Transaction.Data)
            {
                return new IdbStringList(_data.Indexes.Keys);
            }
        }
    }

    internal IdbStoreData Data => _data;

    private IWindow Window => Transaction.Window;

    /// <summary>
    /// Add passes noOverwrite = true, so an existing record with the same key makes Write throw
    /// ConstraintError. Put replaces that record instead.
    /// </summary>
    [DomName("add")]
    public IdbRequest Add(object? value = null, object? key = null) => Store(value, key, true);

    [DomName("put")]
    public IdbRequest Put(object? value = null, object? key = null) => Store(value, key, false);

    [DomName("delete")]
    public IdbRequest Delete(object? query = null)
    {
        // Validation runs at call time, so its errors reach the caller directly. The removal
        // itself runs inside the request, and the restore action it returns becomes the undo step.
        EnsureWritable();
        var range = RequireRange(query);
        return Transaction.Request(this, () =>
        {
            Transaction.AddUndo(RemoveRecords(range));
            return IdbFactory.GetUndefined(Window);
        });
    }

    [DomName("clear")]
    public IdbRequest Clear()
    {
        EnsureWritable();
        return Transaction.Request(this, () =>
        {
            // Passes a null range to RemoveRecords, with the bounds GetBounds gives for null.
            Transaction.AddUndo(RemoveRecords(null));
            return IdbFactory.GetUndefined(Window);
        });
    }

    [DomName("get")]
    public IdbRequest Get(object? query = null)
    {
        // Get and GetKey use RequireRange, so a query that gives no range throws DataError.
        // GetAll, GetAllKeys and Count accept a null range from IdbKeyRange.From.
        EnsureActive();
        var range = RequireRange(query);
        return Transaction.Request(this, () =>
        {
            _data.Records.GetBounds(range, out var start, out var end);
            // start < end means the range holds at least one record. Only the first record in list
            // order is returned; an empty range gives undefined.
            return start < end ? _data.Records[start].Value : IdbFactory.GetUndefined(Window);
        });
    }

    [DomName("getKey")]
    public IdbRequest GetKey(object? query = null)
    {
        EnsureActive();
        var range = RequireRange(query);
        return Transaction.Request(this, () =>
        {
            _data.Records.GetBounds(range, out var start, out var end);
            return start < end ? _data.Records[start].Key : IdbFactory.GetUndefined(Window);
        });
    }

    [DomName("getAll")]
    public IdbRequest GetAll(object? query = null, double? count = null)
    {
        EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        return Transaction.Request(this, () => Collect(_data.Records, range, count, m => m.Value));
    }

    [DomName("getAllKeys")]
    public IdbRequest GetAllKeys(object? query = null, double? count = null)
    {
        EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        return Transaction.Request(this, () => Collect(_data.Records, range, count, m => m.Key));
    }

    [DomName("count")]
    public IdbRequest Count(object? query = null)
    {
        EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        return Transaction.Request(this, () =>
        {
            _data.Records.GetBounds(range, out var start, out var end);
            // Math.Max keeps the count at 0 if the bounds come back inverted.
            return (double)Math.Max(end - start, 0);
        });
    }

    [DomName("openCursor")]
    public IdbRequest OpenCursor(object? query = null, string? direction = null) => Open(query, direction, true);

    [DomName("openKeyCursor")]
    public IdbRequest OpenKeyCursor(object? query = null, string? direction = null) => Open(query, direction, false);

    [DomName("index")]
    public IdbIndex Index(string name)
    {
        if (_isDeleted)
        {
            throw new DomException(DomError.InvalidState);
        }

        // The cache is checked without the lock. Only on a miss is the shared definition looked up
        // under the lock, and the new wrapper is stored for later calls.
        if (!_indexes.TryGetValue(name, out var index))
        {
            lock (Transaction.Data)
            {
                if (!_data.Indexes.TryGetValue(name, out var data))
                {
                    throw new DomException(DomError.NotFound);
                }
                index = new IdbIndex(this, data);
            }
            _indexes[name] = index;
        }

        return index;
    }

    [DomName("createIndex")]
    public IdbIndex CreateIndex(string name, object keyPath, IdbIndexParameters? options = null)
    {
        // Only allowed in a versionchange transaction that is still active and whose store is not
        // deleted.
        EnsureUpgrade();
        var path = IdbKeys.ToKeyPath(IdbFactory.Clone(Window, keyPath));
        var multiEntry = options?.MultiEntry == true;
        // A key path that gives null throws SyntaxError, or InvalidAccessError when multiEntry is
        // set. A multiEntry index on an array key path, such as ["a","b"], also throws
        // InvalidAccessError.
        if (path == null || (multiEntry && path is string[]))
        {
            throw new DomException(multiEntry ? DomError.InvalidAccess : DomError.Syntax);
        }

        lock (Transaction.Data)
        {
            if (_data.Indexes.ContainsKey(name))
            {
                throw new DomException(ConstraintError);
            }

            var data = new IdbIndexData(name, path, options?.Unique == true, multiEntry);
            _data.Indexes[name] = data;
            // Undo removes only the definition. The entries built below live inside that
            // IdbIndexData, so they go with it.
            Transaction.AddUndo(() => _data.Indexes.Remove(name));
            // Builds the new index from every existing record. Each index key taken from a
            // record's value becomes one entry.
            foreach (var record in _data.Records.ToArray())
            {
                foreach (var key in data.GetKeys(record.Value))
                {
                    // When FindAfter lies past FindFirst for this key, the index already holds it.
                    // A unique index then does not throw here: the transaction's failure is posted
                    // to the scheduler, the entry is still inserted, and createIndex returns
                    // normally.
                    if (data.Unique && data.Records.FindAfter(key, null) > data.Records.FindFirst(key, null))
                    {
                        Transaction.Database.Scheduler.Post(() => Transaction.Fail(new DomException(ConstraintError)));
                    }
                    // An index entry holds the index key and the store's primary key but no value.
                    // IdbIndex.GetValue fetches the value through the primary key.
                    data.Records.Insert(new IdbRecord(key, record.Key, null));
                }
            }
        }

        // The name is not in the wrapper cache yet, so Index creates the wrapper and caches it.
        return Index(name);
    }

    [DomName("deleteIndex")]
    public void DeleteIndex(string name)
    {
        EnsureUpgrade();
        lock (Transaction.Data)
        {
            if (!_data.Indexes.TryGetValue(name, out var index))
            {
                throw new DomException(DomError.NotFound);
            }
            _data.Indexes.Remove(name);
            // Undo restores only the definition, not the cached wrapper, so a later Index call
            // after a rollback builds a new IdbIndex.
            _indexes.Remove(name);
            Transaction.AddUndo(() => _data.Indexes[name] = index);
        }
    }

    internal void MarkDeleted() => _isDeleted = true;

    internal void EnsureActive()
    {
        // The deleted check comes first, so a deleted store in an inactive transaction reports
        // InvalidStateError, not TransactionInactiveError.
        if (_isDeleted)
        {
            throw new DomException(DomError.InvalidState);
        }
        if (!Transaction.IsActive)
        {
            throw new DomException("TransactionInactiveError");
        }
    }

    internal void EnsureWritable()
    {
        EnsureActive();
        if (!Transaction.IsWritable)
        {
            throw new DomException(ReadOnlyError);
        }
    }

    /// <summary>
    /// Unlike IdbKeyRange.From alone, a query that yields no range is rejected with DataError.
    /// </summary>
    internal IdbKeyRange RequireRange(object? query) => IdbKeyRange.From(Window, query) ?? throw new DomException("DataError");

    /// <summary>
    /// Runs inside the request. It picks or generates the key, then checks every unique index
    /// before touching any list. A ConstraintError therefore leaves records and indexes unchanged,
    /// and only the generator must be reset in the catch block.
    /// </summary>
    internal object Write(object? value, object? key, bool noOverwrite)
    {
        var oldGenerator = _data.Generator;
        if (key == null)
        {
            // 9007199254740992 is 2^53, the largest integer a double holds exactly; past it,
            // generated keys could no longer be told apart, so generation stops once it is reached.
            if (_data.Generator >= 9007199254740992d)
            {
                throw new DomException(ConstraintError);
            }
            // The generated key goes into the value at a string key path. Store already checked
            // that such a value is a dictionary.
            key = _data.Generator;
            _data.Generator += 1;
            if (_data.KeyPath is string keyPath)
            {
                IdbKeys.Inject(value, keyPath, key);
            }
        }
        else if (_data.AutoIncrement && key is double number && number >= _data.Generator)
        {
            // An explicit numeric key at or above the generator moves it forward. For example,
            // with the generator at 1, key 5.7 sets it to Math.Floor(5.7) + 1 = 6, while key 0.5
            // leaves it at 1. The result is capped at 2^53.
            _data.Generator = Math.Min(Math.Floor(number) + 1, 9007199254740992d);
        }

        try
        {
            // In the store list, key and primary key are the same value, so both arguments are
            // key.
            var existing = _data.Records.Find(key, key);
            if (existing != null && noOverwrite)
            {
                throw new DomException(ConstraintError);
            }

            var added = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<IdbIndexData, object>>();
            foreach (var index in _data.Indexes.Values)
            {
                foreach (var indexKey in index.GetKeys(value))
                {
                    if (index.Unique)
                    {
                        // For a unique index, each existing entry with the same index key must
                        // belong to this same primary key. Overwriting a record with its own index
                        // values passes, but another record holding that value throws
                        // ConstraintError.
                        index.Records.GetBounds(IdbKeyRange.Only(null, indexKey), out var first, out var last);
                        for (var a = first; a < last; a++)
                        {
                            if (IdbKeys.Compare(index.Records[a].PrimaryKey, key) != 0)
                            {
                                throw new DomException(ConstraintError);
                            }
                        }
                    }
                    added.Add(new System.Collections.Generic.KeyValuePair<IdbIndexData, object>(index, indexKey));
                }
            }

            // A replaced record is removed with all its index entries before the new one goes in.
            // Its restore action is kept so undo can put it back.
            var restore = existing == null ? null : RemoveRecord(existing);
            _data.Records.Insert(new IdbRecord(key, key, value));
            foreach (var entry in added)
            {
                entry.Key.Records.Insert(new IdbRecord(entry.Value, key, null));
            }

            var storedKey = key;
            // Undo runs in reverse: reset the generator, remove the new record and the index
            // entries it added, then reinsert any record it replaced.
            Transaction.AddUndo(() =>
            {
                _data.Generator = oldGenerator;
                _data.Records.Remove(storedKey, storedKey);
                foreach (var entry in added)
                {
                    entry.Key.Records.Remove(entry.Value, storedKey);
                }
                restore?.Invoke();
            });
            return key;
        }
        catch (DomException)
        {
            // Gives back a key consumed by a failed write. For example, with the generator at 3,
            // an add with no key moves it to 4, and a unique-index conflict sets it back to 3.
            _data.Generator = oldGenerator;
            throw;
        }
    }

    /// <summary>
    /// Removes the records between the bounds and returns one action that reinserts all of them.
    /// </summary>
    internal Action RemoveRecords(IdbKeyRange? range)
    {
        _data.Records.GetBounds(range, out var start, out var end);
        var restore = new System.Collections.Generic.List<Action>();
        // Walks from the end toward start, so each removal does not shift the positions still to
        // be visited.
        for (var i = end - 1; i >= start; i--)
        {
            restore.Add(RemoveRecord(_data.Records[i]));
        }
        return () => restore.ForEach(m => m());
    }

    /// <summary>
    /// Removes a record from the store and every index entry derived from its value. Only entries
    /// whose removal succeeded are remembered, so the restore action reinserts exactly those.
    /// </summary>
    private Action RemoveRecord(IdbRecord record)
    {
        _data.Records.Remove(record.Key, record.Key);
        var removed = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<IdbIndexData, object>>();
        foreach (var index in _data.Indexes.Values)
        {
            foreach (var key in index.GetKeys(record.Value))
            {
                if (index.Records.Remove(key, record.Key))
                {
                    removed.Add(new System.Collections.Generic.KeyValuePair<IdbIndexData, object>(index, key));
                }
            }
        }

        return () =>
        {
            _data.Records.Insert(record);
            foreach (var entry in removed)
            {
                entry.Key.Records.Insert(new IdbRecord(entry.Value, record.Key, null));
            }
        };
    }

    /// <summary>
    /// Copies the records in range through select. A count that is null, zero or negative sets no
    /// limit. For example, with 10 records in range, count 3 returns 3, and count 2.7 passes the
    /// check (2.7 &lt; 10) and truncates to 2.
    /// </summary>
    internal static object[] Collect(IdbRecordList records, IdbKeyRange? range, double? count, Func<IdbRecord, object?> select)
    {
        records.GetBounds(range, out var start, out var end);
        var length = Math.Max(end - start, 0);
        if (count is > 0 and var limit && limit < length)
        {
            length = (int)limit;
        }
        var result = new object[length];
        for (var i = 0; i < length; i++)
        {
            result[i] = select(records[start + i]);
        }
        return result;
    }

    /// <summary>
    /// Works out the key at call time by these rules. With a key path, an explicit key throws
    /// DataError, and the key comes from the value at that path. A missing value is allowed only
    /// for auto-increment stores whose value is a dictionary, so a generated key can be injected.
    /// Without a key path, the call needs an explicit key or auto-increment.
    /// </summary>
    private IdbRequest Store(object? value, object? key, bool noOverwrite)
    {
        EnsureWritable();
        var explicitKey = key != null;
        var clone = IdbFactory.Clone(Window, value);
        object? given = explicitKey ? IdbKeys.ToKey(IdbFactory.Clone(Window, key)) : null;

        if (_data.KeyPath != null)
        {
            if (explicitKey)
            {
                throw new DomException("DataError");
            }
            if (IdbKeys.TryEvaluate(clone, _data.KeyPath, out var found))
            {
                given = IdbKeys.ToKey(found);
            }
            else if (!_data.AutoIncrement || clone is not System.Collections.Generic.IDictionary<string, object?>)
            {
                throw new DomException("DataError");
            }
        }
        else if (!explicitKey && !_data.AutoIncrement)
        {
            throw new DomException("DataError");
        }

        return Transaction.Request(this, () => Write(clone, given, noOverwrite));
    }

    private IdbRequest Open(object? query, string? direction, bool withValue)
    {
        EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        // Cursors bypass Transaction.Request here; IdbCursor.Open builds its own request. The null
        // index means the cursor walks store records.
        return IdbCursor.Open(this, null, range, direction, withValue);
    }

    private void EnsureUpgrade()
    {
        // Schema changes are only allowed in a versionchange transaction, on a store that is not
        // deleted.
        if (Transaction.Mode != "versionchange" || _isDeleted)
        {
            throw new DomException(DomError.InvalidState);
        }
        if (!Transaction.IsActive)
        {
            throw new DomException("TransactionInactiveError");
        }
    }
}

/// <summary>
/// Index entries map index keys to primary keys. Values are read back from the owning store by
/// primary key, and every call is checked through the store.
/// </summary>
[DomName("IDBIndex")]
[DomExposed("Window")]
public sealed class IdbIndex
{
    private readonly IdbIndexData _data;

    internal IdbIndex(IdbObjectStore store, IdbIndexData data)
    {
        ObjectStore = store;
        _data = data;
    }

    [DomName("name")]
    public string Name => _data.Name;

    [DomName("objectStore")]
    public IdbObjectStore ObjectStore { get; }

    [DomName("keyPath")]
    public object KeyPath => _data.KeyPath;

    [DomName("unique")]
    public bool IsUnique => _data.Unique;

    [DomName("multiEntry")]
    public bool IsMultiEntry => _data.MultiEntry;

    internal IdbIndexData Data => _data;

    private IdbTransaction Transaction => ObjectStore.Transaction;

    private IWindow Window => Transaction.Window;

    [DomName("get")]
    public IdbRequest Get(object? query = null)
    {
        // Checks through the store, so a deleted store or an inactive transaction raises the same
        // errors as the store's own methods.
        ObjectStore.EnsureActive();
        var range = ObjectStore.RequireRange(query);
        return Transaction.Request(this, () =>
        {
            _data.Records.GetBounds(range, out var start, out var end);
            return start < end ? GetValue(_data.Records[start]) : IdbFactory.GetUndefined(Window);
        });
    }

    [DomName("getKey")]
    public IdbRequest GetKey(object? query = null)
    {
        ObjectStore.EnsureActive();
        var range = ObjectStore.RequireRange(query);
        return Transaction.Request(this, () =>
        {
            _data.Records.GetBounds(range, out var start, out var end);
            // Returns the primary key of the first entry in range, not the index key that matched.
            return start < end ? _data.Records[start].PrimaryKey : IdbFactory.GetUndefined(Window);
        });
    }

    [DomName("getAll")]
    public IdbRequest GetAll(object? query = null, double? count = null)
    {
        ObjectStore.EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        return Transaction.Request(this, () => IdbObjectStore.Collect(_data.Records, range, count, GetValue));
    }

    [DomName("getAllKeys")]
    public IdbRequest GetAllKeys(object? query = null, double? count = null)
    {
        ObjectStore.EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        return Transaction.Request(this, () => IdbObjectStore.Collect(_data.Records, range, count, m => m.PrimaryKey));
    }

    [DomName("count")]
    public IdbRequest Count(object? query = null)
    {
        ObjectStore.EnsureActive();
        var range = IdbKeyRange.From(Window, query);
        return Transaction.Request(this, () =>
        {
            _data.Records.GetBounds(range, out var start, out var end);
            return (double)Math.Max(end - start, 0);
        });
    }

    [DomName("openCursor")]
    public IdbRequest OpenCursor(object? query = null, string? direction = null)
    {
        ObjectStore.EnsureActive();
        return IdbCursor.Open(ObjectStore, this, IdbKeyRange.From(Window, query), direction, true);
    }

    [DomName("openKeyCursor")]
    public IdbRequest OpenKeyCursor(object? query = null, string? direction = null)
    {
        ObjectStore.EnsureActive();
        return IdbCursor.Open(ObjectStore, this, IdbKeyRange.From(Window, query), direction, false);
    }

    /// <summary>
    /// Reads the store record for the entry's primary key. If the store has no such record, the
    /// result is null.
    /// </summary>
    private object? GetValue(IdbRecord record) => ObjectStore.Data.Records.Find(record.PrimaryKey, record.PrimaryKey)?.Value;
}

/// <summary>
/// Runs callbacks for the database code in the order they are posted.
/// </summary>
internal sealed class IdbScheduler
{
    private readonly IWindow _window;
    private readonly object _sync = new();
    private System.Threading.Tasks.Task _last = System.Threading.Tasks.Task.CompletedTask;

    public IdbScheduler(IWindow window)
    {
        _window = window;
    }

    public void Post(Action action)
    {
        // The event loop is looked up on every post. Whenever the document, its context or the
        // service is missing, the task chain below is used.
        var loop = _window.Document?.Context?.GetService<AngleSharp.Browser.IEventLoop>();
        if (loop != null)
        {
            loop.Enqueue(_ => action(), AngleSharp.Browser.TaskPriority.Normal);
            return;
        }

        lock (_sync)
        {
            // Each action continues the previous task, so actions run one after another in order.
            // With the default ContinueWith options, a throwing action does not stop the ones
            // after it.
            _last = _last.ContinueWith(_ => action(), System.Threading.Tasks.TaskScheduler.Default);
        }
    }
}

/// <summary>
/// A request stays pending until SetResult or SetError marks it done. Before that, Result and Error
/// throw InvalidStateError. Reset returns it to pending, which hides the old values again.
/// </summary>
[DomName("IDBRequest")]
[DomExposed("Window")]
public class IdbRequest : EventTarget
{
    private object? _result;
    private Exception? _error;
    private bool _isDone;

    internal IdbRequest(IWindow window, object? source, IdbTransaction? transaction)
    {
        Window = window;
        Source = source;
        Transaction = transaction;
    }

    internal IWindow Window { get; }

    [DomName("result")]
    public object? Result => _isDone ? _result : throw new DomException(DomError.InvalidState);

    [DomName("error")]
    public object? Error => _isDone ? _error : throw new DomException(DomError.InvalidState);

    [DomName("source")]
    public object? Source { get; internal set; }

    [DomName("transaction")]
    public IdbTransaction? Transaction { get; internal set; }

    [DomName("readyState")]
    public string ReadyState => _isDone ? "done" : "pending";

    [DomName("onsuccess")]
    public event DomEventHandler Succeeded
    {
        add => AddEventListener("success", value, false);
        remove => RemoveEventListener("success", value, false);
    }

    [DomName("onerror")]
    public event DomEventHandler Failed
    {
        add => AddEventListener("error", value, false);
        remove => RemoveEventListener("error", value, false);
    }

    internal Exception? Exception => _error;

    internal void Reset() => _isDone = false;

    internal void SetResult(object? result)
    {
        _result = result;
        _error = null;
        _isDone = true;
    }

    internal void SetError(Exception error)
    {
        // A failed request reports undefined as its result.
        _result = IdbFactory.GetUndefined(Window);
        _error = error;
        _isDone = true;
    }

    /// <summary>
    /// Dispatches a bubbling, cancelable error event and returns true when a listener called
    /// preventDefault.
    /// </summary>
    internal bool FireError()
    {
        var evt = new AngleSharp.Dom.Events.Event("error", true, true);
        Dispatch(evt);
        return evt.IsDefaultPrevented;
    }
}

[DomName("IDBOpenDBRequest")]
[DomExposed("Window")]
public sealed class IdbOpenRequest : IdbRequest
{
    /// <summary>
    /// Has no source or transaction at first; both setters are internal.
    /// </summary>
    internal IdbOpenRequest(IWindow window) : base(window, null, null)
    {
    }

    [DomName("onblocked")]
    public event DomEventHandler Blocked
    {
        add => AddEventListener("blocked", value, false);
        remove => RemoveEventListener("blocked", value, false);
    }

    [DomName("onupgradeneeded")]
    public event DomEventHandler UpgradeNeeded
    {
        add => AddEventListener("upgradeneeded", value, false);
        remove => RemoveEventListener("upgradeneeded", value, false);
    }
}

[DomName("IDBVersionChangeEvent")]
[DomExposed("Window")]
public sealed class IdbVersionChangeEvent : AngleSharp.Dom.Events.Event
{
    /// <summary>
    /// NewVersion is nullable, so an event can carry no new version.
    /// </summary>
    internal IdbVersionChangeEvent(string type, long oldVersion, long? newVersion) : base(type)
    {
        OldVersion = oldVersion;
        NewVersion = newVersion;
    }

    [DomName("oldVersion")]
    public long OldVersion { get; }

    [DomName("newVersion")]
    public long? NewVersion { get; }
}

internal sealed class IdbStorage
{
    private readonly System.Collections.Generic.Dictionary<string, IdbDatabaseData> _databases = new System.Collections.Generic.Dictionary<string, IdbDatabaseData>(System.StringComparer.Ordinal);

    /// <summary>
    /// The separator keeps pairs apart that would join to the same text. For example, origin "ab"
    /// with name "c" gives "ab\nc", and "a" with "bc" gives "a\nbc".
    /// </summary>
    private static string GetKey(string origin, string name) => origin + "\n" + name;

    public IdbDatabaseData GetOrCreate(string origin, string name)
    {
        lock (_databases)
        {
            var key = GetKey(origin, name);
            if (!_databases.TryGetValue(key, out var data))
            {
                data = new IdbDatabaseData(name, origin);
                _databases[key] = data;
            }
            return data;
        }
    }

    public IdbDatabaseData[] GetAll(string origin)
    {
        lock (_databases)
        {
            var result = new System.Collections.Generic.List<IdbDatabaseData>();
            foreach (var item in _databases.Values)
            {
                // Lists only databases with a version above 0. Entries created by GetOrCreate but
                // never given a version, or reset by Clear, are left out.
                if (item.Origin == origin && item.Version > 0)
                {
                    result.Add(item);
                }
            }
            return result.ToArray();
        }
    }
}

internal sealed class IdbDatabaseData
{
    /// <summary>
    /// Pending connection steps and the scheduler each one runs on. The step receives a callback it
    /// must call when done to let the next one start.
    /// </summary>
    private readonly System.Collections.Generic.Queue<System.Collections.Generic.KeyValuePair<IdbScheduler, Action<Action>>> _connecting = new();
    private readonly System.Collections.Generic.List<IdbTransaction> _transactions = new();
    private readonly System.Collections.Generic.List<IdbDatabase> _connections = new();
    private bool _isConnecting;
    /// <summary>
    /// Only one pending callback is kept; a second WhenOthersClosed call replaces the first.
    /// </summary>
    private Action? _whenClosed;

    public IdbDatabaseData(string name, string origin)
    {
        Name = name;
        Origin = origin;
    }

    public string Name { get; }
    public string Origin { get; }
    public System.Collections.Generic.Dictionary<string, IdbStoreData> Stores { get; } = new System.Collections.Generic.Dictionary<string, IdbStoreData>(System.StringComparer.Ordinal);
    public long Version { get; set; }

    public void Clear()
    {
        lock (this)
        {
            Stores.Clear();
            Version = 0;
        }
    }

    public void EnqueueConnecting(IdbScheduler scheduler, Action<Action> step)
    {
        lock (this)
        {
            _connecting.Enqueue(new System.Collections.Generic.KeyValuePair<IdbScheduler, Action<Action>>(scheduler, step));
            ConnectNext();
        }
    }

    public void Add(IdbDatabase connection)
    {
        lock (this)
        {
            _connections.Add(connection);
        }
    }

    public IdbDatabase[] GetOpenConnections(IdbDatabase except)
    {
        lock (this)
        {
            // Prunes stale connections on every call, so later counts ignore them.
            _connections.RemoveAll(m => m.IsStale);
            return _connections.FindAll(m => m != except).ToArray();
        }
    }

    public void Remove(IdbDatabase connection)
    {
        Action? notify = null;
        lock (this)
        {
            _connections.Remove(connection);
            // A count of at most 1 may still include the excluded connection, so the callback
            // rechecks before acting. It is invoked outside the lock.
            if (_whenClosed != null && _connections.Count <= 1)
            {
                notify = _whenClosed;
            }
        }
        notify?.Invoke();
    }

    /// <summary>
    /// Runs action at once, outside the lock, when no other connection is open. Otherwise it stores
    /// a callback that Remove triggers. The callback runs action only once and only after a fresh
    /// check finds no other connections. The locks are reentrant, so the nested lock calls here are
    /// allowed.
    /// </summary>
    public void WhenOthersClosed(IdbDatabase except, Action action)
    {
        lock (this)
        {
            if (GetOpenConnections(except).Length != 0)
            {
                var once = false;
                _whenClosed = () =>
                {
                    lock (this)
                    {
                        if (once || GetOpenConnections(except).Length != 0)
                        {
                            return;
                        }
                        once = true;
                        _whenClosed = null;
                    }
                    action();
                };
                return;
            }
        }
        action();
    }

    public void Add(IdbTransaction transaction)
    {
        lock (this)
        {
            _transactions.Add(transaction);
            StartWaitingTransactions();
        }
    }

    public void Remove(IdbTransaction transaction)
    {
        lock (this)
        {
            _transactions.Remove(transaction);
            StartWaitingTransactions();
        }
    }

    /// <summary>
    /// Visits transactions in list order. Each unstarted one starts only if ConflictsWith reports
    /// no conflict with any transaction before it in the list, started or waiting. For example, if
    /// T2 conflicts with T1 it waits, while a later T3 that conflicts with neither starts now.
    /// </summary>
    private void StartWaitingTransactions()
    {
        for (var i = 0; i < _transactions.Count; i++)
        {
            var transaction = _transactions[i];
            if (transaction.IsStarted)
            {
                continue;
            }
            var canStart = true;
            for (var j = 0; j < i && canStart; j++)
            {
                canStart = !_transactions[j].ConflictsWith(transaction);
            }
            if (canStart)
            {
                transaction.Start();
            }
        }
    }

    private void ConnectNext()
    {
        // Only one connection step runs at a time. Until its done callback is called, later
        // requests stay in the queue.
        if (_isConnecting || _connecting.Count <= 0)
        {
            return;
        }
        var next = _connecting.Dequeue();
        _isConnecting = true;
        // The step runs on its own scheduler. Its done callback clears the flag under the lock and
        // starts the next queued step.
        next.Key.Post(() => next.Value(() =>
        {
            lock (this)
            {
                _isConnecting = false;
                ConnectNext();
            }
        }));
    }
}

internal sealed class IdbStoreData
{
    public IdbStoreData(string name, object? keyPath, bool autoIncrement)
    {
        Name = name;
        KeyPath = keyPath;
        AutoIncrement = autoIncrement;
    }

    public string Name { get; set; }
    public object? KeyPath { get; }
    public bool AutoIncrement { get; }
    /// <summary>
    /// Starts at 1 and is only advanced by Write. It is capped at 2^53 and reset by Write's undo
    /// and failure handling.
    /// </summary>
    public double Generator { get; set; } = 1;
    /// <summary>
    /// Store records keep the same value as key and primary key, and carry the stored value.
    /// </summary>
    public IdbRecordList Records { get; } = new();
    public System.Collections.Generic.Dictionary<string, IdbIndexData> Indexes { get; } = new System.Collections.Generic.Dictionary<string, IdbIndexData>(System.StringComparer.Ordinal);
}

internal sealed class IdbIndexData
{
    public IdbIndexData(string name, object keyPath, bool unique, bool multiEntry)
    {
        Name = name;
        KeyPath = keyPath;
        Unique = unique;
        MultiEntry = multiEntry;
    }

    public string Name { get; }
    public object KeyPath { get; }
    public bool Unique { get; }
    public bool MultiEntry { get; }
    public IdbRecordList Records { get; } = new();

    /// <summary>
    /// Returns the index keys for a value, or none if the key path does not evaluate. For a
    /// multiEntry index, an array gives each valid distinct element, so [1, "x", 1] gives [1, "x"].
    /// Otherwise the whole evaluated value is converted as a single key.
    /// </summary>
    public object[] GetKeys(object? value)
    {
        if (!IdbKeys.TryEvaluate(value, KeyPath, out var evaluated))
        {
            return Array.Empty<object>();
        }
        if (MultiEntry && evaluated is object[] array)
        {
            var result = new System.Collections.Generic.List<object>();
            foreach (var item in array)
            {
                if (IdbKeys.TryToKey(item, out var key) && !result.Exists(m => IdbKeys.Compare(m, key) == 0))
                {
                    result.Add(key);
                }
            }
            return result.ToArray();
        }
        return IdbKeys.TryToKey(evaluated, out var single) ? new object[] { single } : Array.Empty<object>();
    }
}

/// <summary>
/// Shared by store lists (key equals primary key, value set) and index lists (index key, store
/// primary key, no value).
/// </summary>
internal sealed class IdbRecord
{
    public IdbRecord(object key, object? primaryKey, object? value)
    {
        Key = key;
        PrimaryKey = primaryKey;
        Value = value;
    }

    public object Key { get; }
    public object? PrimaryKey { get; }
    public object? Value { get; }
}
