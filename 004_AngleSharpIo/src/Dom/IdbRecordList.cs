namespace AngleSharp.Io.Dom
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds the records of a store or an index sorted by key (and by
    /// primary key for equal keys).
    /// </summary>
    internal sealed class IdbRecordList
    {
        private readonly List<IdbRecord> _records = new List<IdbRecord>();

        public Int32 Count => _records.Count;

        public IdbRecord this[Int32 index] => _records[index];

        /// <summary>
        /// Finds the position of the first record with the given key, or
        /// of the position where it would be inserted (for ranges).
        /// </summary>
        public Int32 FindFirst(Object key, Object primaryKey = null) => Search(key, primaryKey, after: false);

        /// <summary>
        /// Finds the position after the last record with the given key.
        /// </summary>
        public Int32 FindAfter(Object key, Object primaryKey = null) => Search(key, primaryKey, after: true);

        /// <summary>
        /// Finds the record with the exact key and primary key, if any.
        /// </summary>
        public IdbRecord Find(Object key, Object primaryKey)
        {
            var index = FindFirst(key, primaryKey);
            return index < _records.Count && IsAt(_records[index], key, primaryKey) ? _records[index] : null;
        }

        public void Insert(IdbRecord record)
        {
            // Equal key and primary key insert before the existing record, which keeps the list
            // sorted.
            var index = FindFirst(record.Key, record.PrimaryKey);
            _records.Insert(index, record);
        }

        public Boolean Remove(Object key, Object primaryKey)
        {
            var index = FindFirst(key, primaryKey);

            if (index < _records.Count && IsAt(_records[index], key, primaryKey))
            {
                _records.RemoveAt(index);
                return true;
            }

            return false;
        }

        public void Clear() => _records.Clear();

        public IdbRecord[] ToArray() => _records.ToArray();

        public void GetBounds(IdbKeyRange range, out Int32 start, out Int32 end)
        {
            // A null range or bound means unbounded. An open lower bound skips records equal to
            // it, and an open upper bound stops before them. For keys [1,2,2,3] and the range
            // [2,3), start is 1 and end is 3, covering both 2s.
            start = range?.Lower == null
                ? 0
                : range.IsLowerOpen ? FindAfter(range.Lower) : FindFirst(range.Lower);
            end = range?.Upper == null
                ? _records.Count
                : range.IsUpperOpen ? FindFirst(range.Upper) : FindAfter(range.Upper);
        }

        private static Boolean IsAt(IdbRecord record, Object key, Object primaryKey) =>
            IdbKeys.Compare(record.Key, key) == 0 && IdbKeys.Compare(record.PrimaryKey, primaryKey) == 0;

        /// <summary>
        /// Binary search that returns the first position not before the key, or with after set, the
        /// first position past all equal keys. With a null primaryKey, every record with the key
        /// counts as equal.
        /// </summary>
        private Int32 Search(Object key, Object primaryKey, Boolean after)
        {
            var low = 0;
            var high = _records.Count;

            while (low < high)
            {
                // This form of the midpoint cannot overflow, unlike (low + high) / 2.
                var middle = low + (high - low) / 2;
                var record = _records[middle];
                var cmp = IdbKeys.Compare(record.Key, key);

                if (cmp == 0 && primaryKey != null)
                    cmp = IdbKeys.Compare(record.PrimaryKey, primaryKey);

                if (cmp < 0 || (after && cmp == 0))
                    low = middle + 1;
                else
                    high = middle;
            }

            return low;
        }
    }
}
