namespace AngleSharp.Dom;

using AngleSharp.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Observes changes of the tree and reports them to a callback.
/// </summary>
[DomName("MutationObserver")]
public sealed class MutationObserver
{
    /// <summary>
    /// The options of observing one node.
    /// </summary>
    sealed class Observation
    {
        public Boolean ChildList;
        public Boolean Subtree;
        public Boolean Attributes;
        public Boolean CharacterData;
        public Boolean AttributeOldValue;
        public Boolean CharacterDataOldValue;
        public String[]? AttributeFilter;
    }

    private readonly MutationCallback _callback;
    private readonly Dictionary<INode, Observation> _observations = new();
    private readonly List<IMutationRecord> _records = new();

    /// <summary>
    /// Creates an observer that reports to the given callback.
    /// </summary>
    /// <param name="callback">The callback to report to.</param>
    [DomConstructor]
    public MutationObserver(MutationCallback callback)
    {
        _callback = callback;
    }

    /// <summary>
    /// Stops observing all nodes and drops the pending records.
    /// </summary>
    [DomName("disconnect")]
    public void Disconnect()
    {
        _observations.Clear();
        _records.Clear();
    }

    /// <summary>
    /// Observes the target with the given options; observing a node again replaces its options.
    /// Options left out (null) follow from the others: attributes is on when an attribute option
    /// is given, and characterData when characterDataOldValue is.
    /// </summary>
    [DomName("observe")]
    [DomInitDict(1)]
    public void Connect(INode target, Boolean childList, Boolean subtree, Boolean? attributes, Boolean? characterData,
        Boolean? attributeOldValue, Boolean? characterDataOldValue, IEnumerable<String>? attributeFilter)
    {
        var filter = attributeFilter?.ToArray();
        var observeAttributes = attributes ?? (attributeOldValue.HasValue || filter != null);
        var observeCharacterData = characterData ?? characterDataOldValue.HasValue;

        if (!childList && !observeAttributes && !observeCharacterData)
        {
            throw new ArgumentException("One of childList, attributes or characterData must be true.");
        }

        if (!observeAttributes && (attributeOldValue == true || filter != null))
        {
            throw new ArgumentException("Attribute options need attributes to be observed.");
        }

        if (!observeCharacterData && characterDataOldValue == true)
        {
            throw new ArgumentException("characterDataOldValue needs characterData to be observed.");
        }

        _observations[target] = new Observation
        {
            ChildList = childList,
            Subtree = subtree,
            Attributes = observeAttributes,
            CharacterData = observeCharacterData,
            AttributeOldValue = attributeOldValue ?? false,
            CharacterDataOldValue = characterDataOldValue ?? false,
            AttributeFilter = filter,
        };
    }

    /// <summary>
    /// Returns the pending records and empties the queue.
    /// </summary>
    [DomName("takeRecords")]
    public IMutationRecord[] Flush()
    {
        var records = _records.ToArray();
        _records.Clear();
        return records;
    }

    /// <summary>
    /// Queues a record of a change of an observed node.
    /// </summary>
    internal void Enqueue(IMutationRecord record) => _records.Add(record);

    /// <summary>
    /// Passes the pending records to the callback, if there are any.
    /// </summary>
    internal void Notify()
    {
        if (_records.Count > 0)
        {
            _callback(Flush(), this);
        }
    }
}
