using AngleSharp.Dom;
using System;
using System.Runtime.CompilerServices;

namespace AngleSharp.Css.Dom
{
    /// <summary>
    /// Caches the child-index + element-position of a single element within
    /// its parent's children list. This turns O(siblings) DOM walks done
    /// by :nth-child / :first-of-type etc. into amortized work during
    /// a single selector-query pass.
    ///
    /// The memo is keyed off the parent's children list identity plus its
    /// Version counter; any structural mutation on the parent bumps the
    /// version and invalidates the memo.
    ///
    /// Implementation note: thread-local, small fixed array of slots
    /// selected by the list's identity hash.
    /// </summary>
    internal static class ChildPositionMemo
    {
        private const Int32 Size = 16;

        [ThreadStatic]
        private static Entry[] _entries;

        /// <summary>
        /// Returns 1-based element-position of <paramref name="child"/>
        /// within <paramref name="children"/> (only Element-typed nodes
        /// count). When <paramref name="fromEnd"/> is true, the count is
        /// taken from the tail.
        /// </summary>
        public static Int32 GetPosition(NodeList children, Node child, Boolean fromEnd)
        {
            var index = children.Index(child);
            // A child not found in the list reports position 0.
            if (index < 0) return 0;

            var memos = _entries;
            if (memos == null)
                _entries = memos = new Entry[Size];

            // Size must stay a power of two for this mask. Lists sharing a slot evict each other
            // through Reset.
            var key = RuntimeHelpers.GetHashCode(children) & (Size - 1);
            var memo = memos[key];
            if (memo == null)
                memos[key] = memo = new Entry();

            // Invalidate if the list or its version changed.
            if (!memo.IsFor(children))
                memo.Reset(children);

            var startIdx = 0;
            var pos = 0;

            // If the memo's last query was at or before us, continue from
            // there; otherwise start fresh at index 0.
            if (memo.Index <= index)
            {
                startIdx = memo.Index + 1;
                pos = memo.Position;
            }

            for (var i = startIdx; i <= index; i++)
            {
                if (children[i].NodeType == NodeType.Element)
                    pos++;
            }

            memo.Index = index;
            memo.Position = pos;

            if (fromEnd)
            {
                // Count -1 means not yet counted; it is filled once per list version.
                if (memo.Count < 0)
                    memo.Count = CountElements(children);

                // With 5 elements, position 2 from the start is position 4 from the end.
                return memo.Count - pos + 1;
            }

            return pos;
        }

        private static Int32 CountElements(NodeList children)
        {
            var count = 0;

            for (var i = 0; i < children.Length; i++)
            {
                if (children[i].NodeType == NodeType.Element)
                    count++;
            }

            return count;
        }

        private sealed class Entry
        {
            private Int32 _version;

            public Int32 Index;
            public Int32 Position;
            public Int32 Count = -1;

            public Boolean IsFor(NodeList children)
            {
                return _version == children.Version
                    && _list.TryGetTarget(out var l)
                    && ReferenceEquals(l, children);
            }

            public void Reset(NodeList children)
            {
                _list.SetTarget(children);
                _version = children.Version;
                Index = -1;
                Position = 0;
                Count = -1;
            }

            /// <summary>
            /// The weak reference lets a cached list still be collected.
            /// </summary>
            private readonly System.WeakReference<NodeList> _list = new(null);
        }
    }
}
