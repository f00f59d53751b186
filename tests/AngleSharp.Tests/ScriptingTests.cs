/*
 * Checks the scripting glue: argument lists that convert or fall back to defaults, members read
 * from init dictionaries, callbacks wrapped around delegates, the count rules of signatures, and
 * the combining of registration actions. ValueArguments.Of takes the this-value first, so index 0
 * is the first real argument. DomCallback subclasses supply CallCore, and Call and Invoke route
 * through it and convert its result to the requested type.
 */
namespace AngleSharp.Tests;

using AngleSharp.Scripting;
using AngleSharp.Stubs;
using System;
using System.Collections.Generic;
using Xunit;

public class ScriptingTests
{
    [Fact]
    public void ArgumentsConvertOrFallBack()
    {
        // The first null is the this-value, so the arguments are "x", 2.0 and null.
        var args = ValueArguments.Of(null, "x", 2.0, null);

        Assert.Equal("x", args.Get<String>(0));
        // The double 2.0 converts to Int32 2.
        Assert.Equal(2, args.Get<Int32>(1));
        Assert.Null(args.Get<String>(2));
        // A null argument gives the fallback. Index 3 is past the end and index -1 is negative, so
        // they also get the fallback or the default.
        Assert.Equal("y", args.Get(2, "y"));
        Assert.Equal(7, args.Get(3, 7));
        Assert.Equal(0, args.Get<Int32>(-1));
        // Has counts a null argument at index 2 as present, but not index 3, which is past the
        // end.
        Assert.False(args.Has(3));
        Assert.True(args.Has(2));
        Assert.Null(default(DomArguments).Get<String>(0));
        Assert.Throws<ArgumentNullException>(() => new DomArguments(null!, null, 0));
    }

    [Fact]
    public void ArgumentsReadMembersAndCallbacks()
    {
        var init = new Dictionary<String, Object?> { ["bubbles"] = true, ["detail"] = "d" };
        Func<Int32, Int32> twice = x => 2 * x;
        var args = ValueArguments.Of(null, init, twice);

        Assert.True(args.GetMember(0, "bubbles", false));
        Assert.False(args.GetMember(0, "cancelable", false));
        // "detail" holds a string that is not an Int32, so the fallback 5 is used. Index 2 is past
        // the end, so "n" comes back.
        Assert.Equal(5, args.GetMember(0, "detail", 5));
        Assert.Equal("n", args.GetMember(2, "bubbles", "n"));
        // The delegate at index 1 is wrapped as a callback: 2·3 = 6. The dictionary and the
        // missing index give no callback.
        Assert.Equal(6, args.GetCallback(1)!.Invoke<Int32>(3));
        Assert.Null(args.GetCallback(0));
        Assert.Null(args.GetCallback(2));
    }

    [Fact]
    public void SignatureChecksItsCounts()
    {
        // One required parameter, with a variadic trailing Object[].
        var signature = new DomSignature(1, true, typeof(String), typeof(Object[]));

        Assert.Equal(1, signature.Required);
        Assert.True(signature.IsVariadic);
        // Without an explicit count, every parameter is required.
        Assert.Equal(2, new DomSignature(typeof(String), typeof(Int32)).Required);
        Assert.Empty(new DomSignature().Parameters);
        // The required count must lie between 0 and the parameter count.
        Assert.Throws<ArgumentOutOfRangeException>(() => new DomSignature(2, typeof(String)));
        Assert.Throws<ArgumentOutOfRangeException>(() => new DomSignature(-1, typeof(String)));
        // A variadic signature needs at least one parameter, and its last parameter must be the
        // array.
        Assert.Throws<ArgumentException>(() => new DomSignature(0, true, typeof(Object[]), typeof(String)));
        Assert.Throws<ArgumentException>(() => new DomSignature(0, true));
    }

    [Fact]
    public void CallbackPassesThisAndConvertsTheResult()
    {
        var callback = new Recorder();

        Assert.Equal("t:1,2", callback.Call("t", 1, 2));
        // A null arguments array formats like an empty one. The string ":" does not convert to
        // Int32, so the typed call yields 0.
        Assert.Equal(":", callback.Invoke(null!));
        Assert.Equal(":", callback.Invoke<String>());
        Assert.Equal(0, callback.Invoke<Int32>());
    }

    [Fact]
    public void CombineRunsInOrderAndSkipsNulls()
    {
        var order = new List<String>();
        // The null action is skipped, and the others run in the order given. A null array throws.
        var combined = DomRegistrations.Combine(r => order.Add("a"), null!, r => order.Add("b"));

        combined(new RecordingRegistry());

        Assert.Equal(["a", "b"], order);
        Assert.Throws<ArgumentNullException>(() => DomRegistrations.Combine(null!));
    }

    /// <summary>
    /// Joins the this-value and the arguments into one string, so tests can see exactly what
    /// reached CallCore.
    /// </summary>
    private sealed class Recorder : DomCallback
    {
        protected internal override Object? CallCore(Object? thisArgument, Object?[] arguments, Type? resultType) =>
            $"{thisArgument}:{String.Join(",", arguments)}";
    }
}
