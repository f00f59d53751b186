namespace AngleSharp.Dom;

using System;

/// <summary>
/// The custom element data that the registry keeps for one element.
/// </summary>
sealed class CustomElementData
{
    /// <summary>
    /// Gets or sets the state; fresh data is Uncustomized.
    /// </summary>
    public CustomElementState State { get; set; } = CustomElementState.Uncustomized;

    /// <summary>
    /// Gets or sets the definition of a custom element.
    /// </summary>
    public CustomElementDefinition? Definition { get; set; }

    /// <summary>
    /// Gets or sets the is value of a customized built-in element.
    /// </summary>
    public String? IsValue { get; set; }
}
