namespace AngleSharp.Css.Dom;

using System;

/// <summary>
/// The specificity of a selector: the counts of ids, of classes (with attributes and
/// pseudo-classes) and of tags (with pseudo-elements).
/// </summary>
public readonly struct Priority
{
    /// <summary>
    /// The specificity of one class.
    /// </summary>
    public static readonly Priority OneClass = new(0, 1, 0);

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
}
