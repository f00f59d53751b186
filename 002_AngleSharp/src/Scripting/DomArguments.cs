namespace AngleSharp.Scripting;

using AngleSharp.Dom;
using System;

/// <summary>
/// Gives a user-agent scripting language access to engine-native method
/// arguments, resolved lazily and individually.
/// </summary>
public readonly struct DomArguments
{
    /// <summary>
    /// A default instance has no reader. Then every index counts as out of range, so accessors give
    /// false, default, the fallback or null and never reach the reader.
    /// </summary>
    readonly DomArgumentReader? _reader;
    readonly Object? _state;
    readonly Int32 _length;

    /// <summary>
    /// Exposes the arguments of a single invocation, which are resolved
    /// against the given language mapping.
    /// </summary>
    /// <param name="reader">The reader of the owning language.</param>
    /// <param name="state">The captured state of this invocation.</param>
    /// <param name="length">The number of arguments supplied.</param>
    public DomArguments(DomArgumentReader reader, Object? state, Int32 length)
    {
        // The state may be null, but the reader may not be, so a constructed instance always has
        // something to resolve against.
        _reader = reader ?? throw new ArgumentNullException(nameof(reader));
        _state = state;
        _length = length;
    }

    /// <summary>
    /// Gets the number of arguments that were supplied.
    /// </summary>
    public Int32 Length => _length;

    /// <summary>
    /// Gets the window of the executing context, if any.
    /// </summary>
    public IWindow? Window => _reader?.Window;

    /// <summary>
    /// Invisible counterpart of arguments.hasOwnProperty(index), to test if
    /// an optional argument was supplied. Hence, it respects the supplied
    /// number of arguments rather than a potentially over-provided state.
    /// </summary>
    /// <param name="index">The index of the argument.</param>
    /// <returns>True if the argument was supplied, false otherwise.</returns>
    public Boolean Has(Int32 index) =>
        InRange(index) && _reader!.IsPresent(_state!, index);

    /// <summary>
    /// Gets an argument that should be converted to the specified type.
    /// </summary>
    /// <typeparam name="TValue">The expected value type.</typeparam>
    /// <param name="index">The index of the argument.</param>
    /// <returns>The converted value or the default.</returns>
    public TValue? Get<TValue>(Int32 index) =>
        InRange(index) && _reader!.Convert(_state!, index, typeof(TValue)) is TValue value
            ? value
            : default;

    /// <summary>
    /// Gets an argument or the fallback in case it was not supplied or has
    /// the wrong type. Note, the fallback is returned for null as well.
    /// </summary>
    /// <typeparam name="TValue">The expected value type.</typeparam>
    /// <param name="index">The index of the argument.</param>
    /// <param name="fallback">The value to return otherwise.</param>
    /// <returns>The converted value or the fallback.</returns>
    public TValue Get<TValue>(Int32 index, TValue fallback) =>
        Has(index) && _reader!.Convert(_state!, index, typeof(TValue)) is TValue value
            ? value
            : fallback;

    /// <summary>
    /// Gets the value of the specified member of an argument, e.g. from an
    /// object initializer. Hence, object.member for an object.
    /// </summary>
    /// <typeparam name="TValue">The expected value type.</typeparam>
    /// <param name="index">The index of the argument.</param>
    /// <param name="name">The name of the member without "get".</param>
    /// <param name="fallback">The value to return otherwise.</param>
    /// <returns>The converted value or the fallback.</returns>
    public TValue? GetMember<TValue>(Int32 index, String name, TValue? fallback)
    {
        // Reading the member is not enough. The value must also be a TValue, or the fallback is
        // returned.
        return InRange(index) &&
            _reader!.TryGetMember(_state!, index, name, typeof(TValue), out var value) &&
            value is TValue typed
            ? typed
            : fallback;
    }

    /// <summary>
    /// Gets the argument as a callback that can be invoked any number of
    /// times. Yields null in case the argument is out of range or cannot
    /// be resolved to a callback.
    /// </summary>
    /// <param name="index">The index of the argument.</param>
    /// <returns>The callback or null.</returns>
    public DomCallback? GetCallback(Int32 index)
    {
        // A negative or too large index returns null without asking the reader.
        if (!InRange(index))
        {
            return null;
        }

        return _reader!.GetCallback(_state!, index);
    }

    /// <summary>
    /// Both bounds come from the supplied count, not from the state. With length 2, Has(2) is false
    /// and Get(2, 5) returns 5, even if the state holds more values.
    /// </summary>
    private Boolean InRange(Int32 index) =>
        _reader != null && index >= 0 && index < _length;
}
