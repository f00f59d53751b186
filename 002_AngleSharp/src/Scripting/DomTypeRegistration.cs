namespace AngleSharp.Scripting;

using AngleSharp.Dom;
using System;

/// <summary>
/// Describes the exposure of a DOM interface with its deviations as well
/// as internal adjustments.
/// </summary>
public abstract class DomTypeRegistration<T>
    where T : class
{
    /// <summary>
    /// Deviation: the interface uses the given interface as its inheritance
    /// base, rather than the CLR inheritance as it is now the default.
    /// </summary>
    /// <typeparam name="TBase">The CLR base type to use.</typeparam>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Inherits<TBase>()
        where TBase : class;

    /// <summary>
    /// Flattens the mixin into this interface.
    /// </summary>
    /// <typeparam name="TMixin">The CLR mixin implementation.</typeparam>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Includes<TMixin>()
        where TMixin : class;

    /// <summary>
    /// Makes the constructor not visible, hence the interface cannot be
    /// instantiated, also not from the other global names.
    /// </summary>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> WithoutInterfaceObject();

    /// <summary>
    /// Uses a different location (path) for the interface definition, e.g.
    /// "WebGL" for WebGLRenderingContext.
    /// </summary>
    /// <param name="name">The relative path to use.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> InNamespace(String name);

    /// <summary>
    /// Exposes an additional name path, e.g. window.HTMLAnchorElement.
    /// </summary>
    /// <param name="name">The name to use.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Alias(String name);

    /// <summary>
    /// Describes the constructor behavior, including the arguments that
    /// shape the supplied instance.
    /// </summary>
    /// <param name="create">The creation function.</param>
    /// <param name="length">The number of supported arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Constructor(Func<DomArguments, T> create, Int32 length = 0);

    /// <summary>
    /// Describes the constructor behavior with a typed signature.
    /// </summary>
    /// <param name="create">The creation function.</param>
    /// <param name="signature">The types of the arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Constructor(Func<DomArguments, T> create, DomSignature signature);

    /// <summary>
    /// Adds a custom property when getter and setter are specified.
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="name">The name of the property.</param>
    /// <param name="getter">The getter function.</param>
    /// <param name="setter">The optional setter function.</param>
    /// <param name="flags">The additional property flags.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Property<TValue>(String name, Func<T, TValue> getter, Action<T, TValue>? setter = null, DomPropertyFlags flags = DomPropertyFlags.None);

    /// <summary>
    /// A property that forwards to the given property on the target of
    /// the item (e.g. the media of a link element, which forwards to the
    /// media attribute of the link element).
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="name">The name of the property.</param>
    /// <param name="getter">The getter function.</param>
    /// <param name="forwardTo">The forwarding property name.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> ForwardingProperty<TValue>(String name, Func<T, TValue> getter, String forwardTo);

    /// <summary>
    /// Adds a custom method for this instance with generic arguments and
    /// results.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="length">The number of supported arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Method(String name, Func<T, DomArguments, Object?> invoke, Int32 length = 0);

    /// <summary>
    /// Adds a custom method for this instance without return value.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="length">The number of supported arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Method(String name, Action<T, DomArguments> invoke, Int32 length = 0);

    /// <summary>
    /// Adds a custom method for this instance with a typed signature.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="signature">The types of the arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Method(String name, Func<T, DomArguments, Object?> invoke, DomSignature signature);

    /// <summary>
    /// Adds a custom method for this instance without return value and with
    /// a typed signature.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="signature">The types of the arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Method(String name, Action<T, DomArguments> invoke, DomSignature signature);

    /// <summary>
    /// Adds an event handler with a specialized add and remove function.
    /// </summary>
    /// <param name="name">The name of the event handler.</param>
    /// <param name="add">The add function.</param>
    /// <param name="remove">The remove function.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> EventHandler(String name, Action<T, DomEventHandler> add, Action<T, DomEventHandler> remove);

    /// <summary>
    /// Adds a constant (named value) that can be accessed without an
    /// instance.
    /// </summary>
    /// <param name="name">The name of the constant.</param>
    /// <param name="value">The value of the constant.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Constant(String name, Double value);

    /// <summary>
    /// Adds a static method which can be accessed on the class without
    /// instance.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="length">The number of supported arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Static(String name, Func<DomArguments, Object?> invoke, Int32 length = 0);

    /// <summary>
    /// Adds a static method which can be accessed on the class without
    /// instance, with a typed signature.
    /// </summary>
    /// <param name="name">The name of the method.</param>
    /// <param name="invoke">The invocation function.</param>
    /// <param name="signature">The types of the arguments.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Static(String name, Func<DomArguments, Object?> invoke, DomSignature signature);

    /// <summary>
    /// Adds a static property which can be accessed on the class without
    /// instance.
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="name">The name of the property.</param>
    /// <param name="getter">The getter function.</param>
    /// <param name="setter">The optional setter function.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> StaticProperty<TValue>(String name, Func<TValue> getter, Action<TValue>? setter = null);

    /// <summary>
    /// Adds a static property which can be accessed on the class without
    /// instance, but requires a window (realm).
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="name">The name of the property.</param>
    /// <param name="getter">The getter function.</param>
    /// <param name="setter">The optional setter function.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> StaticProperty<TValue>(String name, Func<IWindow, TValue> getter, Action<IWindow, TValue>? setter = null);

    /// <summary>
    /// Describes the indexed property (getter) of the interface.
    /// </summary>
    /// <param name="getter">The getter function.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Indexer(Func<T, Int32, Object?> getter);

    /// <summary>
    /// Describes indexed item access with a known length (e.g. for lists).
    /// </summary>
    /// <param name="length">The length function.</param>
    /// <param name="item">The item function.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> Collection(Func<T, Int32> length, Func<T, Int32, Object?> item);

    /// <summary>
    /// Describes the setter and related behavior of named properties.
    /// </summary>
    /// <typeparam name="TValue">The CLR type of the value.</typeparam>
    /// <param name="getter">The getter function.</param>
    /// <param name="setter">The optional setter function.</param>
    /// <returns>The registration.</returns>
    public abstract DomTypeRegistration<T> NamedIndexer<TValue>(Func<T, String, TValue> getter, Action<T, String, TValue>? setter = null);
}
