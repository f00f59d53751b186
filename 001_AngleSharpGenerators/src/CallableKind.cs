namespace AngleSharp.Generators
{
    /// <summary>
    /// The kinds of an overload of an operation.
    /// </summary>
    enum CallableKind
    {
        /// <summary>A method, or an extension method.</summary>
        Method,
        /// <summary>A property exposed as an operation without arguments.</summary>
        PropertyGetter,
        /// <summary>An indexer getter exposed as an operation with one argument.</summary>
        IndexerGetter,
    }
}
