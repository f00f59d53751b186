// Stand-in for the argument reader of a script engine: this project holds no script engine.
// It hands plain .NET values to the registered lambdas, reading dictionary members from an
// IDictionary<String, Object?> and callbacks from delegates.
namespace AngleSharp.Stubs;

using AngleSharp.Dom;
using AngleSharp.Scripting;
using System;
using System.Collections.Generic;

/// <summary>
/// An argument reader over an array of .NET values.
/// </summary>
public sealed class ValueArguments(IWindow? window) : DomArgumentReader
{
    /// <summary>
    /// Creates the arguments of one call.
    /// </summary>
    /// <param name="window">The window of the call, if any.</param>
    /// <param name="values">The argument values.</param>
    /// <returns>The arguments.</returns>
    public static DomArguments Of(IWindow? window, params Object?[] values) =>
        new(new ValueArguments(window), values, values.Length);

    /// <inheritdoc />
    protected override IWindow? Window => window;

    /// <inheritdoc />
    protected override Boolean IsPresent(Object state, Int32 index) =>
        index < ((Object?[])state).Length;

    /// <inheritdoc />
    protected override Object? Convert(Object state, Int32 index, Type type) =>
        ConvertValue(((Object?[])state)[index], type);

    /// <inheritdoc />
    protected override Boolean TryGetMember(Object state, Int32 index, String name, Type type, out Object? value)
    {
        value = null;
        return ((Object?[])state)[index] is IDictionary<String, Object?> members &&
            members.TryGetValue(name, out var member) &&
            (value = ConvertValue(member, type)) != null;
    }

    /// <inheritdoc />
    protected override DomCallback? GetCallback(Object state, Int32 index) =>
        ((Object?[])state)[index] is Delegate function ? new DelegateCallback(function) : null;

    private static Object? ConvertValue(Object? value, Type type)
    {
        var target = Nullable.GetUnderlyingType(type) ?? type;

        if (value == null || target.IsInstanceOfType(value))
        {
            return value;
        }

        try
        {
            return value is IConvertible && (target.IsPrimitive || target == typeof(String))
                ? System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture)
                : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private sealed class DelegateCallback(Delegate function) : DomCallback
    {
        protected override Object? CallCore(Object? thisArgument, Object?[] arguments, Type? resultType) =>
            function.DynamicInvoke(arguments);
    }
}
