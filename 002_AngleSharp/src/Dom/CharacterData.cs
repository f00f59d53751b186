namespace AngleSharp.Dom;

using System;

/// <summary>
/// A node that holds a string of data: text, comments and processing instructions.
/// </summary>
public abstract class CharacterData : Node, ICharacterData
{
    private String _data = String.Empty;

    /// <summary>
    /// Creates a new node with the given data.
    /// </summary>
    /// <param name="owner">The owner document.</param>
    /// <param name="type">The type of the node.</param>
    /// <param name="data">The data.</param>
    protected CharacterData(Document owner, NodeType type, String data)
        : base(owner, type)
    {
        Data = data;
    }

    /// <summary>
    /// Gets or sets the data of the node; null sets it empty.
    /// </summary>
    public String Data
    {
        get => _data;
        set => _data = value ?? String.Empty;
    }

    /// <summary>
    /// Gets the number of UTF-16 code units of the data.
    /// </summary>
    public Int32 Length => Data.Length;

    /// <inheritdoc />
    public override String? NodeValue
    {
        get => Data;
        set => Data = value ?? String.Empty;
    }

    /// <inheritdoc />
    public override String? TextContent
    {
        get => Data;
        set => Data = value ?? String.Empty;
    }

    /// <inheritdoc />
    public IElement? NextElementSibling => GetNextElementSibling();

    /// <inheritdoc />
    public IElement? PreviousElementSibling => GetPreviousElementSibling();

    /// <summary>
    /// Returns the part of the data from the offset on, at most count code units long.
    /// </summary>
    /// <param name="offset">The offset of the part.</param>
    /// <param name="count">The length of the part.</param>
    /// <returns>The part of the data.</returns>
    public String Substring(Int32 offset, Int32 count) => Data.Substring(offset, Clamp(offset, count));

    /// <summary>
    /// Appends the value to the data.
    /// </summary>
    /// <param name="value">The value to append.</param>
    public void Append(String value) => Replace(Length, 0, value);

    /// <summary>
    /// Inserts the value at the offset.
    /// </summary>
    /// <param name="offset">The offset to insert at.</param>
    /// <param name="value">The value to insert.</param>
    public void Insert(Int32 offset, String value) => Replace(offset, 0, value);

    /// <summary>
    /// Removes the part of the data from the offset on, at most count code units long.
    /// </summary>
    /// <param name="offset">The offset of the part.</param>
    /// <param name="count">The length of the part.</param>
    public void Delete(Int32 offset, Int32 count) => Replace(offset, count, String.Empty);

    /// <summary>
    /// Replaces the part of the data from the offset on, at most count code units long, by the
    /// value.
    /// </summary>
    /// <param name="offset">The offset of the part.</param>
    /// <param name="count">The length of the part.</param>
    /// <param name="value">The value to put in.</param>
    public void Replace(Int32 offset, Int32 count, String value)
    {
        count = Clamp(offset, count);
        Data = Data.Substring(0, offset) + value + Data.Substring(offset + count);
    }

    /// <inheritdoc />
    public void Before(params INode[] nodes) => InsertBeforeSelf(nodes);

    /// <inheritdoc />
    public void After(params INode[] nodes) => InsertAfterSelf(nodes);

    /// <inheritdoc />
    public void Replace(params INode[] nodes) => ReplaceSelf(nodes);

    /// <inheritdoc />
    public void Remove() => RemoveSelf();

    /// <summary>
    /// An offset past the data throws; a count past the end of the data ends there.
    /// </summary>
    private Int32 Clamp(Int32 offset, Int32 count)
    {
        if (offset < 0 || offset > Length)
        {
            throw new DomException(DomError.IndexSize);
        }

        return count < 0 || offset + count > Length ? Length - offset : count;
    }
}
