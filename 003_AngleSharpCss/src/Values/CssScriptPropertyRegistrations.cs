namespace AngleSharp.Css.Values;

using AngleSharp.Dom;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

/// <summary>
/// A store for property registrations made via
/// <c>CSS.registerProperty()</c>.
/// </summary>
/// <remarks>
/// <para>
/// Registrations exist on a per window basis, so they are stored per document
/// in this helper, which only releases them when their document goes away.
/// </para>
/// https://drafts.css-houdini.org/css-properties-values-api-1/#dom-propertydefinition.
/// </remarks>
static class CssScriptPropertyRegistrations
{
    /// <summary>
    /// Documents are held weakly, so a holder lives only as long as its document and needs no
    /// explicit removal.
    /// </summary>
    private static readonly ConditionalWeakTable<IDocument, Holder> Registrations = new();

    // The document registry is replaced atomically so that it can be read
    // without locking.
    private sealed class Holder
    {
        private CssPropertyRegistry _registry = new();

        public CssPropertyRegistry Registry
        {
            // Volatile access lets readers on other threads see a newly published registry without
            // taking the lock.
            get => Volatile.Read(ref _registry);
            set => Volatile.Write(ref _registry, value);
        }
    }

    /// <summary>
    /// Returns the script registrations of the given document, or null.
    /// </summary>
    public static CssPropertyRegistry? Get(IDocument document) =>
        Registrations.TryGetValue(document, out var holder)
            ? holder.Registry
            : null;

    /// <summary>
    /// Registers a property for the given document. Returns false if the
    /// name is already registered for that document.
    /// </summary>
    public static Boolean TryAdd(IDocument document, CssPropertyRegistration registration)
    {
        // GetValue stores one holder per document even if two threads race, so both lock the same
        // object.
        var holder = Registrations.GetValue(document, _ => new());

        // The lock makes check-then-publish atomic, so two concurrent calls for the same name
        // cannot both succeed.
        lock (holder)
        {
            // A duplicate name keeps the first registration and reports false.
            if (holder.Registry.Contains(registration.Name))
            {
                return false;
            }

            // A new registry is published instead of changing the current one, because Get hands
            // it to readers without a lock, and a Dictionary must not be changed while another
            // thread reads it.
            holder.Registry = holder.Registry.With(registration);
            return true;
        }
    }
}
