namespace AngleSharp.Dom
{
    using AngleSharp.Attributes;
    using System;

    /// <summary>
    /// Additional methods for the node connection feature.
    /// </summary>
    [DomExposed("Node")]
    public static class NodeConnectionExtensions
    {
        /// <summary>
        /// Gets if the node is still connected to the document.
        /// </summary>
        /// <param name="node">The node to inspect.</param>
        /// <returns>True, if the node is still connected.</returns>
        [DomName("isConnected")]
        [DomAccessor(Accessors.Getter)]
        public static Boolean IsConnected(this INode node) => CustomElementRegistry.IsConnected(node);
    }
}
