namespace AngleSharp.Scripting;

using AngleSharp.Dom;
using System;

/// <summary>
/// The language-side entry point for exposure registrations. One
/// implementation exists per scripting language, which then bridges the
/// registrations to its native metaprogramming facilities.
/// </summary>
public abstract class DomRegistry
{
    /// <summary>
    /// Exposes a DOM interface as a native type with a constructor object.
    /// Members are defined on the prototype of the language, according to
    /// the registration.
    /// </summary>
    /// <typeparam name="T">The CLR implementation of the interface.</typeparam>
    /// <param name="name">The WebIDL interface name.</param>
    /// <returns>The type registration.</returns>
    public abstract DomTypeRegistration<T> Type<T>(String name)
        where T : class;

    /// <summary>
    /// Exposes a DOM interface mixin as a native type.
    /// </summary>
    /// <typeparam name="T">The CLR implementation of the mixin.</typeparam>
    /// <param name="name">The WebIDL mixin name.</param>
    /// <returns>The type registration.</returns>
    public abstract DomTypeRegistration<T> Mixin<T>(String name)
        where T : class;

    /// <summary>
    /// Exposes group of literal constants to the language.
    /// </summary>
    /// <param name="name">The name of the object.</param>
    /// <returns>The constants registration.</returns>
    public abstract DomConstantsRegistration Constants(String name);

    /// <summary>
    /// Exposes enum literals to the language.
    /// </summary>
    /// <typeparam name="TEnum">The enum type.</typeparam>
    /// <returns>The literals registration.</returns>
    public abstract DomLiteralsRegistration<TEnum> Literals<TEnum>()
        where TEnum : struct, Enum;

    /// <summary>
    /// Exposes a WebIDL namespace (static members without inheritance).
    /// </summary>
    /// <param name="name">The name of the namespace.</param>
    /// <returns>The namespace registration.</returns>
    public abstract DomNamespaceRegistration Namespace(String name);

    /// <summary>
    /// Exposes a constructible type by means of its callable constructor,
    /// which is independent of the prototype of the language. Used for
    /// [LegacyFactoryFunction] and [LegacyWindowAlias].
    /// </summary>
    /// <param name="name">The name of the constructor.</param>
    /// <param name="create">The creation function.</param>
    /// <param name="length">The number of supported arguments.</param>
    public abstract void ConstructorFunction<T>(String name, Func<DomArguments, T> create, Int32 length = 0)
        where T : class;

    /// <summary>
    /// Exposes a platform object to the top-level environment.
    /// </summary>
    /// <param name="name">The WebIDL interface name.</param>
    /// <param name="create">The creation function.</param>
    public abstract void Instance(String name, Func<IWindow, Object?> create);
}
