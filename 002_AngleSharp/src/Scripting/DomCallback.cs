namespace AngleSharp.Scripting;

using System;

/// <summary>
/// A callable function of a user-agent scripting language that can be
/// invoked from .NET code.
/// </summary>
public abstract class DomCallback
{
    /// <summary>
    /// Makes the actual invocation, bridging to the calling convention of
    /// the language.
    /// </summary>
    /// <param name="thisArgument">The this value (or null for global).</param>
    /// <param name="arguments">The arguments to pass.</param>
    /// <param name="resultType">The type of the result, if it matters.</param>
    /// <returns>The captured result or null.</returns>
    protected internal abstract Object? CallCore(Object? thisArgument, Object?[] arguments, Type? resultType);

    /// <summary>
    /// Invokes the callback with an undefined this value.
    /// </summary>
    /// <param name="arguments">The arguments to pass.</param>
    /// <returns>The return value of the call.</returns>
    public Object? Invoke(params Object?[] arguments) =>
        CallCore(null, arguments ?? Array.Empty<Object?>(), null);

    /// <summary>
    /// Invokes the callback with an undefined this value and the result
    /// automatically converted to the requested type.
    /// </summary>
    /// <typeparam name="TResult">The expected type of the result.</typeparam>
    /// <param name="arguments">The arguments to pass.</param>
    /// <returns>The result of the call or the default.</returns>
    public TResult? Invoke<TResult>(params Object?[] arguments) =>
        CallCore(null, arguments ?? Array.Empty<Object?>(), typeof(TResult)) is TResult value
            ? value
            : default;

    /// <summary>
    /// Invokes the callback to be called as if executed as a method of
    /// thisArgument.
    /// </summary>
    /// <param name="thisArgument">The this value (or null for global).</param>
    /// <param name="arguments">The arguments to pass.</param>
    /// <returns>The return value of the call.</returns>
    public Object? Call(Object? thisArgument, params Object?[] arguments) =>
        CallCore(thisArgument, arguments ?? Array.Empty<Object?>(), null);
}
