using AngleSharp.Dom;

namespace AngleSharp.Css.Dom
{
    /// <summary>
    /// Provides extensions for IPseudoElement to retrieve the host element.
    /// </summary>
    public static class PseudoElementExtensions
    {
        /// <summary>
        /// Gets the host element associated with the pseudo element, if any.
        /// </summary>
        /// <param name="pseudoElement">The pseudo element in question.</param>
        /// <returns>The host element or null.</returns>
        public static IElement GetHost(this IPseudoElement pseudoElement)
        {
            // Only the concrete PseudoElement type carries a host, so other implementations give
            // null.
            if (pseudoElement is PseudoElement ps)
            {
                return ps.Host;
            }

            return null; 
        }
    }
}
