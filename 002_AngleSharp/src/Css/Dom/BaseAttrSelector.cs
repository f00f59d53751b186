namespace AngleSharp.Css.Dom;

using System;

/// <summary>
/// The base of attribute selectors: the name of the attribute and its serialized form.
/// </summary>
abstract class BaseAttrSelector
{
    /// <summary>
    /// Creates a new attribute selector.
    /// </summary>
    /// <param name="name">The name of the attribute.</param>
    /// <param name="prefix">The namespace prefix; null or empty for none.</param>
    /// <param name="insensitive">True, if values are compared without case (the i flag).</param>
    protected BaseAttrSelector(String name, String? prefix, Boolean insensitive)
    {
        Name = name;
        IsInsensitive = insensitive;
        Attribute = String.IsNullOrEmpty(prefix) ?
            CssUtilities.Escape(name) :
            String.Concat(CssUtilities.Escape(prefix), "|", CssUtilities.Escape(name));
    }

    /// <summary>
    /// Gets the name of the attribute.
    /// </summary>
    public String Name { get; }

    /// <summary>
    /// Gets the serialized name: escaped, and with its prefix if any.
    /// </summary>
    public String Attribute { get; }

    /// <summary>
    /// Gets the specificity, the same as that of a class.
    /// </summary>
    public Priority Specificity => Priority.OneClass;

    /// <summary>
    /// Gets whether values are compared without case.
    /// </summary>
    protected Boolean IsInsensitive { get; }
}
