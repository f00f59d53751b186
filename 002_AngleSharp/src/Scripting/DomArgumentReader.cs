namespace AngleSharp.Scripting;

using AngleSharp.Dom;
using System;

/// <summary>
/// The language-side contract for resolving the arguments of a DOM method
/// invocation. One implementation exists per scripting language, which is
/// then given to the arguments of the invocation.
/// </summary>
public abstract class DomArgumentReader
{
    /// <summary>
    /// Gets the window of the executing context, in case there is one.
    /// </summary>
    protected internal abstract IWindow? Window { get; }

    /// <summary>
    /// Tests if the argument was supplied in the captured state.
    /// </summary>
    /// <param name="state">The captured invocation state.</param>
    /// <param name="index">The index of the argument.</param>
    /// <returns>True if supplied, false otherwise.</returns>
    protected internal abstract Boolean IsPresent(Object state, Int32 index);

    /// <summary>
    /// Converts the argument to the given type. Implementations should
    /// not throw for impossible conversions, but return null instead.
    /// </summary>
    /// <param name="state">The captured invocation state.</param>
    /// <param name="index">The index of the argument.</param>
    /// <param name="type">The requested type.</param>
    /// <returns>The converted value or null.</returns>
    protected internal abstract Object? Convert(Object state, Int32 index, Type type);

    /// <summary>
    /// Tries to read a member from the argument, e.g. for objects.
    /// </summary>
    /// <param name="state">The captured invocation state.</param>
    /// <param name="index">The index of the argument.</param>
    /// <param name="name">The name of the member without "get".</param>
    /// <param name="type">The requested type.</param>
    /// <param name="value">The converted value on success.</param>
    /// <returns>True if a member was read, false otherwise.</returns>
    protected internal abstract Boolean TryGetMember(Object state, Int32 index, String name, Type type, out Object? value);

    /// <summary>
    /// Tries to resolve the argument to a callback. Implementations should
    /// not throw for impossible resolutions, but return null instead.
    /// </summary>
    /// <param name="state">The captured invocation state.</param>
    /// <param name="index">The index of the argument.</param>
    /// <returns>The callback or null.</returns>
    protected internal abstract DomCallback? GetCallback(Object state, Int32 index);
}
