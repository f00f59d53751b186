namespace AngleSharp.Generators
{
    /// <summary>
    /// The kinds of a member in the declared shape of a DOM type.
    /// </summary>
    enum MemberKind
    {
        /// <summary>An attribute backed by a property.</summary>
        Property,
        /// <summary>An operation with one or more overloads.</summary>
        Method,
        /// <summary>An event handler attribute backed by an event.</summary>
        Event,
        /// <summary>An attribute backed by extension accessors.</summary>
        ExtensionProperty,
        /// <summary>An event handler attribute backed by extension adders and removers.</summary>
        ExtensionEvent,
        /// <summary>A toString operation backed by an override of ToString.</summary>
        Stringifier,
    }
}
