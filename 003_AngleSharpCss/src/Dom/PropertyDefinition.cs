/*
 * Settable data holder for a registered custom property, exposed under DOM names; Name starts
 * empty, Syntax starts as "*", InitialValue starts null and Inherits starts false.
 */
using AngleSharp.Attributes;
using System;

namespace AngleSharp.Css.Dom
{
    /// <summary>
    /// Represents a property definition as defined by CSSOM.
    /// https://drafts.css-houdini.org/css-properties-values-api-1/#the-propertydefinition-interface
    /// </summary>
    [DomName("PropertyDefinition")]
    public class PropertyDefinition
    {
        [DomName("inherits")]
        public Boolean Inherits { get; set; }

        [DomName("initialValue")]
        public String InitialValue { get; set; }

        [DomName("name")]
        public String Name { get; set; } = String.Empty;

        [DomName("syntax")]
        public String Syntax { get; set; } = "*";
    }
}
