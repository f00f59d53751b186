namespace AngleSharp.Dom
{
    using AngleSharp.Attributes;

    /// <summary>
    /// Provides access to additional properties of the original window.
    /// </summary>
    [DomExposed("Window")]
    public static class CustomElementsExtensions
    {
        /// <summary>
        /// Gets the custom element registry bound to the window.
        /// </summary>
        [DomName("customElements")]
        [DomAccessor(Accessors.Getter)]
        public static CustomElementRegistry CustomElements(this IWindow window)
        {
            var document = (Document)window.Document;
            // Creates the registry lazily on the document, the same instance the registry itself
            // reuses. Assumes the window's document is a Document.
            return document.CustomElements ??= new CustomElementRegistry(document);
        }
    }
}
