namespace AngleSharp.Scripting;

/// <summary>
/// Combinators for exposure registrations.
/// </summary>
public static class DomRegistrations
{
    /// <summary>
    /// Combines exposure registrations. Null entries are skipped.
    /// </summary>
    /// <param name="registrations">The registrations to combine.</param>
    /// <returns>The combined registration.</returns>
    public static DomRegistration Combine(params DomRegistration[] registrations)
    {
        // A null array fails here at Combine rather than later, when the combined registration
        // first runs.
        registrations = registrations ?? throw new System.ArgumentNullException(nameof(registrations));
        return registry =>
        {
            for (var i = 0; i < registrations.Length; i++)
            {
                // Entries run in array order, and null entries are skipped. The array is kept by
                // reference, so later changes the caller makes to it are seen by the combined
                // registration.
                registrations[i]?.Invoke(registry);
            }
        };
    }
}
