namespace AngleSharp.Scripting;

using System;
using System.Collections.Generic;

/// <summary>
/// Describes the narrow argument types of an operation, which the generic
/// invocation form can then dispatch on across all supported languages.
/// Only the provided types are considered, all returns are boxed objects.
/// </summary>
public sealed class DomSignature
{
    readonly Type[] _parameters;

    /// <summary>
    /// Creates a signature with all supplied parameters being required.
    /// </summary>
    /// <param name="parameters">The types of the arguments.</param>
    public DomSignature(params Type[] parameters)
        : this(parameters?.Length ?? 0, false, parameters)
    {
    }

    /// <summary>
    /// Creates a signature with a specific number of required parameters.
    /// </summary>
    /// <param name="required">The number of required arguments.</param>
    /// <param name="parameters">The types of the arguments.</param>
    public DomSignature(Int32 required, params Type[] parameters)
        : this(required, false, parameters)
    {
    }

    /// <summary>
    /// Creates a signature with optional and variadic members.
    /// </summary>
    /// <param name="required">The number of required arguments.</param>
    /// <param name="variadic">
    /// If true, the remaining arguments are variadic into the last parameter,
    /// which then must be an array type.
    /// </param>
    /// <param name="parameters">The types of the arguments.</param>
    public DomSignature(Int32 required, Boolean variadic, params Type[] parameters)
    {
        // A null array becomes empty. The first constructor then passes 0 for required, which
        // passes the range check below.
        _parameters = parameters ?? Array.Empty<Type>();
        // The required count must lie between 0 and the parameter count. With three types, 0 to 3
        // are accepted, and 4 or -1 throws.
        if (required < 0 || required > _parameters.Length)
        {
            throw new ArgumentOutOfRangeException(nameof(required));
        }

        if (variadic)
        {
            // The last type takes all remaining arguments, so it has to be an array. For example,
            // (String, Object[]) is accepted, but (Object[], String) or an empty list is rejected.
            if (_parameters.Length == 0 || !_parameters[^1].IsArray)
            {
                throw new ArgumentException("A variadic signature ends with an array type.", nameof(variadic));
            }
        }

        // These are set only after validation, so an instance whose values break the rules above
        // is never created.
        Required = required;
        IsVariadic = variadic;
    }

    /// <summary>
    /// Gets the number of required arguments.
    /// </summary>
    public Int32 Required { get; }

    /// <summary>
    /// Gets a value indicating if the remaining arguments are variadic.
    /// </summary>
    public Boolean IsVariadic { get; }

    /// <summary>
    /// Gets the types of the supported arguments.
    /// </summary>
    public IReadOnlyList<Type> Parameters => _parameters;
}
