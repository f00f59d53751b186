namespace AngleSharp.Scripting;

/// <summary>
/// An exposure registration, which declares a part of the DOM on the
/// registry of a scripting language.
/// </summary>
/// <param name="registry">The registry to declare the DOM on.</param>
public delegate void DomRegistration(DomRegistry registry);
