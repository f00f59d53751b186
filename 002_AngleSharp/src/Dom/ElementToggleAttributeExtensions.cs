namespace AngleSharp.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Text;
    using System;

    /// <summary>
    /// Extension methods for toggling attributes of elements.
    /// </summary>
    [DomExposed("Element")]
    public static class ElementToggleAttributeExtensions
    {
        /// <summary>
        /// Sets or removes the given attribute.
        /// </summary>
        /// <param name="element">The element to manipulate.</param>
        /// <param name="name">The name of the attribute to set / unset.</param>
        /// <param name="force">
        /// True, if the attribute should be force to be set. False, if the
        /// attribute should be force to be removed. Null, the attribute will
        /// be toggled.
        /// </param>
        /// <returns>
        /// True, if the attribute has been set. False, if the attribute was
        /// removed, i.e., has been unset.
        /// </returns>
        [DomName("toggleAttribute")]
        public static Boolean ToggleAttribute(this IElement element, String name, Boolean? force = null)
        {
            // The name is validated first, so an invalid name throws even when nothing would
            // change.
            if (!name.IsXmlName())
            {
                throw new DomException(DomError.InvalidCharacter);
            }
            else if (element.HasAttribute(name))
            {
                // With force true an existing attribute stays, and the result is still true.
                if (force == true)
                {
                    return true;
                }

                element.RemoveAttribute(name);
                return false;
            }
            else if (force == false)
            {
                // With force false an absent attribute stays absent.
                return false;
            }

            // A set attribute always gets an empty value.
            element.SetAttribute(name, String.Empty);
            return true;
        }
    }
}
