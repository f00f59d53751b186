/*
 * Walks the records of an object store or index that fall inside a key range, in one of four
 * directions, reusing a single request for every step. Open checks the direction, builds the
 * cursor and a request, and queues the first lookup on the transaction. Each later Continue,
 * ContinuePrimaryKey or Advance checks the cursor, resets that same request and queues another
 * lookup through Move. Every queued lookup ends in Arrive, which stores the found record and ends
 * the waiting state. Delete and Update send separate requests that change the store at the current
 * primary key.
 */
using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// An IDBCursor iterates an index or object store.
    /// </summary>
    [DomName("IDBCursor")]
    [DomExposed("Window")]
    public class IdbCursor
    {
        /// <summary>
        /// These four strings are the only directions Open accepts; IsForward treats the first two
        /// as forward and the last two as reverse.
        /// </summary>
        private const String Next = "next";
        private const String NextUnique = "nextunique";
        private const String Prev = "prev";
        private const String PrevUnique = "prevunique";

        private readonly IdbObjectStore _store;
        private readonly IdbIndex? _index;
        private readonly IdbKeyRange _range;
        private readonly Boolean _withValue;
        private IdbRecord? _current;
        /// <summary>
        /// Starts true, so every move or write throws InvalidState until the first queued lookup
        /// has arrived.
        /// </summary>
        private Boolean _isWaiting = true;

        /// <summary>
        /// The direction is not checked here; Open validates it before calling this constructor,
        /// and Open also sets Request afterwards.
        /// </summary>
        internal IdbCursor(
            IdbObjectStore store,
            IdbIndex? index,
            IdbKeyRange range,
            String direction,
            Boolean withValue)
        {
            _store = store;
            _index = index;
            _range = range;
            _withValue = withValue;
            Direction = direction;
        }

        /// <summary>
        /// Returns the store or index name being iterated.
        /// </summary>
        [DomName("source")]
        public Object Source => (Object?)_index ?? _store;

        /// <summary>
        /// The direction used when iterating.
        /// </summary>
        [DomName("direction")]
        public String Direction { get; }

        /// <summary>
        /// The key for the record. For an index cursor, this is the index key.
        /// </summary>
        [DomName("key")]
        public Object? Key => _current?.Key;

        /// <summary>
        /// Returns the cursor source store's key path or index key path.
        /// </summary>
        [DomName("primaryKey")]
        public Object? PrimaryKey => _current?.PrimaryKey;

        /// <summary>
        /// The request for this cursor.
        /// </summary>
        [DomName("request")]
        public IdbRequest Request { get; private set; } = null!;

        private IWindow Window => _store.Transaction.Window;

        /// <summary>
        /// An index cursor walks the index's own record list, and a store cursor walks the store's
        /// list; FindNext and the bounds always use this list.
        /// </summary>
        private IdbRecordList Records =>
            (Object?)_index is null ? _store.Data.Records : _index!.Data.Records;

        /// <summary>
        /// Advances the cursor to the next entry in index order.
        /// </summary>
        [DomName("continue")]
        public void Continue(Object? key = null)
        {
            // Fails if the cursor is still waiting or has run past the last record.
            EnsureMovable();
            // The key is cloned and converted before any comparison, so a value that is not a
            // valid key is rejected here.
            var target = key is null ? (Object?)null :
                IdbKeys.ToKey(IdbFactory.Clone(Window, key));
            if (target is not null && _current is not null)
            {
                var sign = IdbKeys.Compare(target, _current.Key);
                // The target must lie strictly beyond the current key in the walk direction. For
                // example, a forward cursor on key 5 throws for continue(5) or continue(3) but
                // accepts continue(7).
                if (IsForward ? sign <= 0 : sign >= 0)
                {
                    throw new DomException("DataError");
                }
            }

            Move(() => FindNext(target, null));
        }

        /// <summary>
        /// Advances the cursor to the next index entry with the given key and
        /// primary key.
        /// </summary>
        [DomName("continuePrimaryKey")]
        public void ContinuePrimaryKey(Object key, Object primaryKey)
        {
            EnsureMovable();
            // Only index cursors in the non-unique directions can move by primary key, because
            // store cursors and unique cursors don't step through duplicate keys.
            if (_index is null || Direction == NextUnique || Direction == PrevUnique)
            {
                throw new DomException(DomError.InvalidAccess);
            }

            var target = IdbKeys.ToKey(IdbFactory.Clone(Window, key))!;
            var targetPrimary = IdbKeys.ToKey(IdbFactory.Clone(Window, primaryKey))!;
            var sign = _current is null ? 1 : IdbKeys.Compare(target, _current.Key);
            if (IsForward ? sign < 0 : sign > 0)
            {
                throw new DomException("DataError");
            }

            // A target equal to the current key is allowed only if the primary key moves strictly
            // onward. For example, a forward cursor at (key 4, primary 10) rejects (4, 10) and
            // accepts (4, 11).
            if (sign == 0)
            {
                var primarySign = IdbKeys.Compare(targetPrimary, _current!.PrimaryKey!);
                if (IsForward ? primarySign <= 0 : primarySign >= 0)
                {
                    throw new DomException("DataError");
                }
            }

            Move(() => FindNext(target, targetPrimary));
        }

        /// <summary>
        /// Advances the cursor the specified number of records.
        /// </summary>
        [DomName("advance")]
        public void Advance(Double count)
        {
            // Fractional counts are allowed; a count of 2.5 runs the loop for i = 0, 1 and 2, so
            // it makes three steps.
            if (count < 1) throw new ArgumentOutOfRangeException(nameof(count));
            EnsureMovable();

            Move(() =>
            {
                // The loop stops early when it runs out of records, and then the request result is
                // null.
                for (var i = 0; i < count && _current is not null; i++)
                {
                    _current = FindNext(null, null);
                }

                return _current;
            });
        }

        /// <summary>
        /// Deletes the specified record.
        /// </summary>
        [DomName("delete")]
        public IdbRequest Delete()
        {
            EnsureWritableValue();

            // The primary key is read now, so the delete still targets this record even if the
            // cursor moves before the request runs.
            var key = _current!.PrimaryKey;
            return _store.Transaction.Request(this, () =>
            {
                // Removes every store record whose key equals this primary key and hands the
                // change to the transaction as an undo entry.
                _store.Transaction.AddUndo(_store.RemoveRecords(IdbKeyRange.Only(null, key)));
                return IdbFactory.GetUndefined(Window);
            });
        }

        /// <summary>
        /// Updates the record at the primary key.
        /// </summary>
        [DomName("update")]
        public IdbRequest Update(Object? value = null)
        {
            EnsureWritableValue();

            var clone = IdbFactory.Clone(Window, value);
            var key = _current!.PrimaryKey;
            // When the store keeps its keys inline, the new value must hold, at the key path, a
            // valid key equal to the current primary key; otherwise the update fails with
            // DataError.
            if (_store.Data.KeyPath is not null)
            {
                if (!IdbKeys.TryEvaluate(clone, _store.Data.KeyPath, out var inlineValue) ||
                    !IdbKeys.TryToKey(inlineValue, out var inlineKey) ||
                    IdbKeys.Compare(inlineKey!, key!) != 0)
                {
                    throw new DomException("DataError");
                }
            }

            return _store.Transaction.Request(this, () => _store.Write(clone, key!, false));
        }

        internal Object? CurrentValue
        {
            get
            {
                // This is null for cursors opened without values, and also once the cursor has
                // moved past the end.
                if (!_withValue || _current is null) return null;

                // The value is always taken from the store by primary key, so index cursors return
                // the full store record.
                var record = _store.Data.Records.Find(
                    _current.PrimaryKey!, _current.PrimaryKey!);
                return record?.Value;
            }
        }

        internal static IdbRequest Open(
            IdbObjectStore store,
            IdbIndex? index,
            IdbKeyRange range,
            String? direction,
            Boolean withValue)
        {
            direction = direction ?? Next;
            if (direction != Next && direction != NextUnique &&
                direction != Prev && direction != PrevUnique)
            {
                throw new ArgumentException(
                    $"The direction '{direction}' can't be used.", nameof(direction));
            }

            var cursor = withValue ?
                (IdbCursor)new IdbCursorWithValue(store, index, range, direction) :
                new IdbCursor(store, index, range, direction, false);
            // The request source is the index when there is one and the store otherwise, which
            // matches Source.
            var request = new IdbRequest(store.Transaction.Window, (Object?)index ?? store,
                store.Transaction);
            cursor.Request = request;

            store.Transaction.Enqueue(request, () => cursor.Arrive(cursor.FindNext(null, null)));
            return request;
        }

        private Boolean IsForward => Direction == Next || Direction == NextUnique;

        private Object? Arrive(IdbRecord? record)
        {
            _current = record;
            _isWaiting = false;
            // This becomes the request result: the cursor itself while a record exists, or null
            // when the walk is finished.
            return record is null ? null : this;
        }

        private void Move(Func<IdbRecord?> find)
        {
            _isWaiting = true;
            // The same request object is reset and reused for each step instead of a new one being
            // created.
            Request.Reset();
            _store.Transaction.Enqueue(Request, () => Arrive(find()));
        }

        private void EnsureMovable()
        {
            _store.EnsureActive();
            if (_isWaiting || _current is null)
            {
                throw new DomException(DomError.InvalidState);
            }
        }

        private void EnsureWritableValue()
        {
            _store.EnsureWritable();
            if (_isWaiting || _current is null || !_withValue)
            {
                throw new DomException(DomError.InvalidState);
            }
        }

        private IdbRecord? FindNext(Object? key, Object? primaryKey)
        {
            var records = Records;
            // The range is turned into positions in the list, where start is the first position
            // and end is one past the last position.
            records.GetBounds(_range, out var start, out var end);
            if (IsForward)
            {
                int index;
                if (key is not null)
                {
                    index = records.FindFirst(key, primaryKey);
                }
                else if (_current is null)
                {
                    index = start;
                }
                else if (Direction == NextUnique)
                {
                    // For the unique direction, the null primary key is passed so the search goes
                    // past every record sharing the current key, not only past the current record.
                    index = records.FindAfter(_current.Key!, null);
                }
                else
                {
                    index = records.FindAfter(_current.Key!, _current.PrimaryKey!);
                }

                // Clamping to start keeps the search from landing on a position before the range.
                index = Math.Max(index, start);
                return index >= end ? null : records[index];
            }

            int prevIndex;
            if (key is not null)
            {
                // The search reports the position after the target, and subtracting one gives the
                // last candidate at or before the target.
                prevIndex = (primaryKey is not null ?
                    records.FindAfter(key, primaryKey) :
                    records.FindAfter(key, null)) - 1;
            }
            else if (_current is null)
            {
                prevIndex = end - 1;
            }
            else if (Direction == PrevUnique)
            {
                prevIndex = records.FindFirst(_current.Key!, null) - 1;
            }
            else
            {
                prevIndex = records.FindFirst(_current.Key!, _current.PrimaryKey!) - 1;
            }

            // Clamping to end - 1 keeps a reverse search inside the range.
            prevIndex = Math.Min(prevIndex, end - 1);
            if (prevIndex < start)
            {
                return null;
            }

            // For the reverse unique direction, the cursor lands on the first record of the group
            // that shares this key, but never on a position before start.
            return Direction == PrevUnique ?
                records[Math.Max(records.FindFirst(records[prevIndex].Key!, null), start)] :
                records[prevIndex];
        }
    }
}
