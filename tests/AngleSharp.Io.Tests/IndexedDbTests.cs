/*
 * Checks the window's IndexedDB factory, with every request driven by a QueueLoop that the test
 * runs by hand. Helpers open a database with an upgrade callback, and Run starts a transaction
 * over both stores, queues work and runs the loop until it is empty. Results are captured in
 * Succeeded handlers into slots reserved in call order. Tests cover upgrades and schema, store and
 * index operations, key generators and ranges, cursors, abort and rollback, blocked upgrades and
 * deletes, and key comparison.
 */
namespace AngleSharp.Io.Tests;

using AngleSharp.Browser;
using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;

public class IndexedDbTests
{
    /// <summary>
    /// Nothing runs until a test calls _loop.Run, so requests and their handlers can be set up
    /// first.
    /// </summary>
    private readonly QueueLoop _loop = new();
    private readonly IWindow _window;
    private readonly IdbFactory _factory;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets its own loop, window and
    /// factory.
    /// </summary>
    public IndexedDbTests()
    {
        _window = new BrowsingContext(_loop).Window;
        _factory = _window.IndexedDB()!;
    }

    [Fact]
    public void AnUpgradeCreatesStoresWithKeyPathsOrKeyGeneratorsAndIndexes()
    {
        var versions = new List<String>();
        // The database does not exist yet, so opening at version 1 runs the upgrade once.
        var db = Open("library", 1, (db, ev) =>
        {
            versions.Add($"{ev.OldVersion}->{ev.NewVersion}");
            var books = db.CreateObjectStore("books", new IdbObjectStoreParameters { KeyPath = "isbn" });
            books.CreateIndex("by_title", "title", new IdbIndexParameters { Unique = true });
            books.CreateIndex("by_tag", "tags", new IdbIndexParameters { MultiEntry = true });
            db.CreateObjectStore("notes", new IdbObjectStoreParameters { AutoIncrement = true });
        });

        var books = db.Transaction("books").ObjectStore("books");
        Assert.Equal(new[] { "0->1" }, versions);
        Assert.Equal(1L, db.Version);
        Assert.Equal(new[] { "books", "notes" }, db.ObjectStoreNames);
        Assert.Equal("isbn", books.KeyPath);
        // Index names come back sorted, so by_tag precedes by_title.
        Assert.Equal(new[] { "by_tag", "by_title" }, books.IndexNames);
        Assert.Equal((true, false, false, true), (books.Index("by_title").IsUnique, books.Index("by_title").IsMultiEntry, books.Index("by_tag").IsUnique, books.Index("by_tag").IsMultiEntry));
    }

    [Fact]
    public void AddPutGetGetAllCountDeleteAndClearWorkOnAStoreAndItsIndexes()
    {
        var db = Library();
        var results = new List<Object?>();

        Run(db, "readwrite", store =>
        {
            store.Add(Book("1", "Emma", "novel", "classic"));
            store.Add(Book("2", "Ulysses", "novel"));
            // Put replaces the record under key "2", so Ulysses and its "novel" tag are gone.
            store.Put(Book("2", "Dubliners", "stories"));
            // Slots 0 to 4 are filled in request order when the loop runs.
            Collect(results, store.Get("2"), store.GetAll(), store.Count(), store.Index("by_tag").GetAll("novel"), store.Index("by_title").GetKey("Emma"));
            store.Delete("1");
            Collect(results, store.Count(), store.Get("1"));
            store.Clear();
            Collect(results, store.Count());
        });

        Assert.Equal("Dubliners", Title(results[0]));
        Assert.Equal(new[] { "Emma", "Dubliners" }, ((Object[])results[1]!).Select(Title));
        // Two records remain after the Put, and counts come back as doubles.
        Assert.Equal(2.0, results[2]);
        // Only Emma is still tagged "novel" after Dubliners replaced Ulysses.
        Assert.Equal(new[] { "Emma" }, ((Object[])results[3]!).Select(Title));
        // GetKey on "Emma" gives "1"; after the delete the count is 1 and Get("1") is null; after
        // Clear the count is 0.
        Assert.Equal(new Object?[] { "1", 1.0, null, 0.0 }, results.Skip(4));
    }

    [Fact]
    public void KeyGeneratorsAndKeyRangesSelectRecords()
    {
        var db = Library();
        var results = new List<Object?>();

        Run(db, "readwrite", store =>
        {
            // The transaction spans both stores, so notes is reached through it even though Run
            // picked books.
            var notes = store.Transaction.ObjectStore("notes");

            foreach (var text in new[] { "a", "b", "c", "d" })
            {
                // The generator hands out keys 1 to 4, as doubles.
                Collect(results, notes.Add(text));
            }

            // Bound(2, 4, false, true) excludes 4 and gives "b" and "c"; an open lower bound of 3
            // leaves only key 4; UpperBound(2) keeps 1 and 2; Only(3) gives "c".
            Collect(results,
                notes.GetAll(IdbKeyRange.Bound(_window, 2, 4, false, true)),
                notes.Count(IdbKeyRange.LowerBound(_window, 3, true)),
                notes.GetAllKeys(IdbKeyRange.UpperBound(_window, 2)),
                notes.Get(IdbKeyRange.Only(_window, 3)));
        }, "notes");

        Assert.Equal(new Object?[] { 1.0, 2.0, 3.0, 4.0 }, results.Take(4));
        Assert.Equal(new Object[] { "b", "c" }, results[4]);
        Assert.Equal(1.0, results[5]);
        Assert.Equal(new Object[] { 1.0, 2.0 }, results[6]);
        Assert.Equal("c", results[7]);
        Assert.True(IdbKeyRange.Bound(_window, 1, 3).Includes(_window, 2));

        IdbRequest? generated = null;
        Run(db, "readwrite", store =>
        {
            var notes = store.Transaction.ObjectStore("notes");
            // Putting an explicit key of 2^53 pushes the generator to its limit.
            notes.Put("e", 9007199254740992d);
            generated = notes.Put("f");
        }, "notes");
        // The following generated key fails with ConstraintError, which is read only after the
        // loop has run.
        Assert.Equal("ConstraintError", ((DomException)generated!.Error!).Name);
    }

    [Fact]
    public void CursorsWalkInEitherDirectionAdvanceUpdateAndDelete()
    {
        var db = Library();
        var seen = new List<String>();

        Run(db, "readwrite", store =>
        {
            store.Add(Book("1", "A", "x"));
            store.Add(Book("2", "B", "x"));
            store.Add(Book("3", "C", "x"));
            store.Add(Book("4", "D", "x"));
            // "prev" walks the keys from highest to lowest.
            var request = store.OpenCursor(null, "prev");
            request.Succeeded += (_, _) =>
            {
                if (request.Result is IdbCursorWithValue cursor)
                {
                    seen.Add($"{cursor.Key}:{Title(cursor.Value)}");

                    // At key 4 the record is updated and Advance(2) skips key 3 and lands on 2;
                    // keys 2 and 1 are deleted one step at a time.
                    if (cursor.Key is "4")
                    {
                        cursor.Update(Book("4", "D2", "x"));
                        cursor.Advance(2);
                    }
                    else
                    {
                        cursor.Delete();
                        cursor.Continue();
                    }
                }
            };
        });

        Run(db, "readonly", store =>
        {
            // Only C and the updated D2 remain.
            Collect(seen, store.GetAll());
            // A nextunique key cursor on by_title yields the titles, which the string Collect
            // joins after the index name.
            Collect(seen, store.Index("by_title").OpenKeyCursor(null, "nextunique"));
        });

        Assert.Equal(new[] { "4:D", "2:B", "1:A", "C D2", "by_title C D2" }, seen);
    }

    [Fact]
    public void AFailingRequestAbortsItsTransactionAndRollsItsWritesBack()
    {
        var db = Library();
        var events = new List<String>();

        Run(db, "readwrite", store =>
        {
            store.Add(Book("1", "A", "x"));
            // The duplicate isbn fails with ConstraintError and aborts the transaction, so the
            // first Add is rolled back and no complete event fires.
            var request = store.Add(Book("1", "B", "x"));
            request.Failed += (_, _) => events.Add(((DomException)request.Error!).Name);
            store.Transaction.Aborted += (_, _) => events.Add("abort");
            store.Transaction.Completed += (_, _) => events.Add("complete");
        });

        // A count of 0 in a later transaction confirms the rollback.
        Run(db, "readonly", store => Collect(events, store.Count()));

        Assert.Equal(new[] { "ConstraintError", "abort", "0" }, events);
    }

    [Fact]
    public void ASuccessHandlerThatThrowsAbortsItsTransactionAndALaterOneCompletes()
    {
        var db = Library();
        var events = new List<String>();

        Run(db, "readwrite", store =>
        {
            // A throwing success handler aborts the transaction with an AbortError in its Error.
            store.Add(Book("1", "A", "x")).Succeeded += (_, _) => throw new InvalidOperationException("handler");
            store.Transaction.Aborted += (_, _) => events.Add(((DomException)store.Transaction.Error).Name);
        });

        Run(db, "readwrite", store =>
        {
            // The count of 0 shows the aborted add left nothing, and this transaction then
            // completes.
            Collect(events, store.Count());
            store.Transaction.Completed += (_, _) => events.Add("complete");
        });

        Assert.Equal(new[] { "AbortError", "0", "complete" }, events);
    }

    [Fact]
    public void AnUpgradeIsBlockedUntilOpenConnectionsCloseAndDeleteDatabaseWaitsToo()
    {
        var first = Library();
        var events = new List<String>();
        // The open connection is told about the new version 2 before the upgrade can go on.
        first.VersionChanged += (_, ev) => events.Add($"versionchange {((IdbVersionChangeEvent)ev).NewVersion}");
        var request = _factory.Open("library", 2);
        request.Blocked += (_, _) => events.Add("blocked");
        request.UpgradeNeeded += (_, _) => events.Add("upgradeneeded");
        // The first run fires versionchange, and because the connection stays open the open
        // request is blocked.
        _loop.Run();

        first.Close();
        // After Close the same request proceeds to upgradeneeded.
        _loop.Run();
        var second = (IdbDatabase)request.Result!;
        var delete = _factory.DeleteDatabase("library");
        delete.Blocked += (_, _) => events.Add("delete blocked");
        delete.Succeeded += (_, _) => events.Add("deleted");
        // The delete is blocked by the second connection until it is closed below.
        _loop.Run();
        second.Close();
        _loop.Run();

        Assert.Equal(new[] { "versionchange 2", "blocked", "upgradeneeded", "delete blocked", "deleted" }, events);
        // After the delete no database is listed.
        Assert.Empty(_factory.Databases().Result);
    }

    [Fact]
    public void DatabasesListsNamesAndVersionsAndCmpOrdersKeys()
    {
        Open("a", 3, (_, _) => { });
        // A null version opens the new database at version 1.
        Open("b", null, (_, _) => { });

        var list = _factory.Databases().Result.Cast<IDictionary<String, Object?>>().Select(m => $"{m["name"]} {m["version"]}");

        // Sorting makes the check independent of listing order.
        Assert.Equal(new[] { "a 3", "b 1" }, list.OrderBy(m => m));
        // Cmp orders numbers before strings and binary before arrays, so "a" versus 9 and an array
        // versus bytes both give 1.
        Assert.Equal((-1, 0, 1, 1), (_factory.Cmp(1, 2), _factory.Cmp("x", "x"), _factory.Cmp("a", 9), _factory.Cmp(new Object[] { 1 }, new Byte[0])));
        // NaN is not a valid key, so Cmp throws DataError.
        Assert.Equal("DataError", Assert.Throws<DomException>(() => _factory.Cmp(Double.NaN, 1)).Name);
    }

    [Fact]
    public void AnAbortPassesEachPendingRequestsErrorOnAndAnEmptyKeyPathListIsASyntaxError()
    {
        Exception? error = null;
        var db = Open("library", 1, (db, _) =>
        {
            db.CreateObjectStore("books", new IdbObjectStoreParameters { KeyPath = "isbn" });
            // An empty key path array is rejected with SyntaxError, and the exception is captured
            // so the upgrade carries on.
            error = Record.Exception(() => db.CreateObjectStore("s", new IdbObjectStoreParameters { KeyPath = new Object[0] }));
        });
        var events = new List<String>();
        db.Failed += (_, _) => events.Add("database error");
        var store = db.Transaction("books", "readwrite").ObjectStore("books");

        var request = store.Add(Book("1", "A", "x"));
        request.Failed += (_, _) => events.Add("request " + ((DomException)request.Error!).Name);
        store.Transaction.Failed += (_, _) => events.Add("transaction error");
        // Aborting with the add still pending fails it with AbortError, then the error reaches the
        // transaction and then the database, in that order.
        store.Transaction.Abort();
        _loop.Run();

        Assert.Equal(new[] { "request AbortError", "transaction error", "database error" }, events);
        Assert.Equal("SyntaxError", ((DomException)error!).Name);
    }

    /// <summary>
    /// The schema most tests share: books keyed by isbn with a unique title index and a multi-entry
    /// tag index, plus notes with generated keys.
    /// </summary>
    private IdbDatabase Library() => Open("library", 1, (db, _) =>
    {
        var books = db.CreateObjectStore("books", new IdbObjectStoreParameters { KeyPath = "isbn" });
        books.CreateIndex("by_title", "title", new IdbIndexParameters { Unique = true });
        books.CreateIndex("by_tag", "tags", new IdbIndexParameters { MultiEntry = true });
        db.CreateObjectStore("notes", new IdbObjectStoreParameters { AutoIncrement = true });
    });

    /// <summary>
    /// Subscribes to UpgradeNeeded before running the loop; during the upgrade the request's Result
    /// already holds the database.
    /// </summary>
    private IdbDatabase Open(String name, Double? version, Action<IdbDatabase, IdbVersionChangeEvent> upgrade)
    {
        var request = _factory.Open(name, version);
        request.UpgradeNeeded += (_, ev) => upgrade((IdbDatabase)request.Result!, (IdbVersionChangeEvent)ev);
        _loop.Run();
        return (IdbDatabase)request.Result!;
    }

    /// <summary>
    /// Queues the work in one transaction over both stores, then runs the loop so the requests
    /// execute and the transaction finishes.
    /// </summary>
    private void Run(IdbDatabase db, String mode, Action<IdbObjectStore> work, String store = "books")
    {
        work(db.Transaction(new[] { "books", "notes" }, mode).ObjectStore(store));
        _loop.Run();
    }

    private static void Collect(List<Object?> results, params IdbRequest[] requests)
    {
        foreach (var request in requests)
        {
            // Each request reserves its slot when it is queued, so results keep call order and
            // unfinished requests leave null.
            var index = results.Count;
            results.Add(null);
            request.Succeeded += (_, _) => results[index] = request.Result;
        }
    }

    /// <summary>
    /// Turns a request's outcome into strings: cursor keys are gathered while the cursor continues,
    /// arrays become joined titles and other results their text.
    /// </summary>
    private static void Collect(List<String> results, IdbRequest request)
    {
        var keys = new List<String>();
        request.Succeeded += (_, _) =>
        {
            switch (request.Result)
            {
                case IdbCursor cursor:
                    keys.Add($"{cursor.Key}");
                    cursor.Continue();
                    break;
                case Object[] values:
                    results.Add(String.Join(" ", values.Select(Title)));
                    break;
                // A null result after at least one key marks the cursor's end, so the index name
                // and keys are written once.
                case null when keys.Count > 0:
                    results.Add($"{((IdbIndex)request.Source!).Name} {String.Join(" ", keys)}");
                    break;
                default:
                    results.Add($"{request.Result}");
                    break;
            }
        };
    }

    private static Dictionary<String, Object?> Book(String isbn, String title, params String[] tags) => new()
    {
        ["isbn"] = isbn,
        ["title"] = title,
        ["tags"] = tags.Cast<Object>().ToArray(),
    };

    private static String Title(Object? book) => (String)((IDictionary<String, Object?>)book!)["title"]!;
}

/// <summary>
/// The event loop of a host, run by the test on its own thread until no task is left.
/// </summary>
internal sealed class QueueLoop : IEventLoop
{
    /// <summary>
    /// A single first-in, first-out queue; priorities are not kept.
    /// </summary>
    private readonly Queue<Action<CancellationToken>> _tasks = new();

    public void Enqueue(Action<CancellationToken> action, TaskPriority priority) => _tasks.Enqueue(action);

    public void Run()
    {
        // Tasks queued by running tasks are picked up in the same call, so Run returns only once
        // the queue is empty.
        while (_tasks.TryDequeue(out var task))
        {
            task(CancellationToken.None);
        }
    }
}
