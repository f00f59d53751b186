namespace AngleSharp.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Extension methods for element creation with options.
    /// </summary>
    [DomExposed("Document")]
    public static class ElementCreationExtensions
    {
        /// <summary>
        /// Creates a new element with the given local name.
        /// </summary>
        /// <param name="document">The document to use for creation.</param>
        /// <param name="localName">The name of the element.</param>
        /// <param name="options">The optional element creation options.</param>
        /// <returns>The created element.</returns>
        [DomName("createElement")]
        public static IElement CreateElement(this IDocument document, String localName, ElementCreationOptions? options)
        {
            // Throws InvalidCastException for IDocument implementations other than Document.
            var doc = (Document)document;
            var element = doc.CreateUncustomizedElement(localName);
            // The is value is stored before ElementCreated so Lookup can match a customized
            // built-in. Without a registry, no upgrade is tried.
            CustomElementRegistry.SetIsValue(element, options?.Is);
            doc.CustomElements?.ElementCreated(element);

            return element;
        }
    }
}
