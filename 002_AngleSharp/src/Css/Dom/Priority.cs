namespace AngleSharp.Css.Dom;

using System;

/// <summary>
/// The specificity of a selector: the counts of ids, of classes (with attributes and
/// pseudo-classes) and of tags (with pseudo-elements).
/// </summary>
public readonly struct Priority : IEquatable<Priority>
{
    /// <summary>
    /// The specificity of one tag.
    /// </summary>
    public static readonly Priority OneTag = new(0, 0, 1);

    /// <summary>
    /// The specificity of one class.
    /// </summary>
    public static readonly Priority OneClass = new(0, 1, 0);

    /// <summary>
    /// No specificity, as of the universal selector.
    /// </summary>
    public static readonly Priority Zero = new(0, 0, 0);

    /// <summary>
    /// Creates a new specificity.
    /// </summary>
    /// <param name="ids">The count of ids.</param>
    /// <param name="classes">The count of classes.</param>
    /// <param name="tags">The count of tags.</param>
    public Priority(Int32 ids, Int32 classes, Int32 tags)
    {
        Ids = ids;
        Classes = classes;
        Tags = tags;
    }

    /// <summary>
    /// Gets the count of ids.
    /// </summary>
    public Int32 Ids { get; }

    /// <summary>
    /// Gets the count of classes, attributes and pseudo-classes.
    /// </summary>
    public Int32 Classes { get; }

    /// <summary>
    /// Gets the count of tags and pseudo-elements.
    /// </summary>
    public Int32 Tags { get; }

    /// <summary>
    /// Adds the counts of two specificities.
    /// </summary>
    public static Priority operator +(Priority a, Priority b) =>
        new(a.Ids + b.Ids, a.Classes + b.Classes, a.Tags + b.Tags);

    /// <summary>
    /// Compares two specificities by their counts.
    /// </summary>
    public static Boolean operator ==(Priority a, Priority b) => a.Equals(b);

    /// <summary>
    /// Compares two specificities by their counts.
    /// </summary>
    public static Boolean operator !=(Priority a, Priority b) => !a.Equals(b);

    /// <inheritdoc />
    public Boolean Equals(Priority other) => Ids == other.Ids && Classes == other.Classes && Tags == other.Tags;

    /// <inheritdoc />
    public override Boolean Equals(Object? obj) => obj is Priority other && Equals(other);

    /// <inheritdoc />
    public override Int32 GetHashCode() => HashCode.Combine(Ids, Classes, Tags);
}
