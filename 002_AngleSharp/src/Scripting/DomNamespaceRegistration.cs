namespace AngleSharp.Scripting;

using AngleSharp.Dom;
using System;

/// <summary>
/// The namespace registration, e.g. for WebIDL interface objects that
/// only expose static members.
/// </summary>
public abstract class DomNamespaceRegistration
{
    /// <summary>
    /// Adds a static method which can be accessed without instance.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="length">The number of supported arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomNamespaceRegistration Static(String name, Func<DomArguments, Object?> invoke, Int32 length = 0);

    /// <summary>
    /// Adds a static method which can be accessed without instance, with a
    /// typed signature.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="signature">The types of the arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomNamespaceRegistration Static(String name, Func<DomArguments, Object?> invoke, DomSignature signature);

    /// <summary>
    /// Adds a static property which can be accessed without instance.
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="name">The name of the property.</param>
    /// <param name="getter">The getter function.</param>
    /// <param name="setter">The optional setter function.</param>
    /// <returns>The registration.</returns>
    public abstract DomNamespaceRegistration StaticProperty<TValue>(String name, Func<TValue> getter, Action<TValue>? setter = null);

    /// <summary>
    /// Adds a static property which can be accessed without instance, but
    /// requires a window (realm).
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="name">The name of the property.</param>
    /// <param name="getter">The getter function.</param>
    /// <param name="setter">The optional setter function.</param>
    /// <returns>The registration.</returns>
    public abstract DomNamespaceRegistration StaticProperty<TValue>(String name, Func<IWindow, TValue> getter, Action<IWindow, TValue>? setter = null);

    /// <summary>
    /// Adds a constant (named value) that can be accessed without instance.
    /// </summary>
    /// <param name="name">The name of the constant.</param>
    /// <param name="value">The value of the constant.</param>
    /// <returns>The registration.</returns>
    public abstract DomNamespaceRegistration Constant(String name, Double value);
}
