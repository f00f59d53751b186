/*
 * Ties an exception to a response object without keeping the response alive, so a failure can be
 * looked up later from the response alone.
 */
namespace AngleSharp.Io.Reporting
{
    using System;
    using System.Runtime.CompilerServices;

    internal static class NetworkFailures
    {
        private static readonly ConditionalWeakTable<IResponse, Exception> Failures = new();

        public static void Attach(IResponse? response, Exception? error)
        {
            if (response is not null && error is not null)
            {
                // Add throws on an existing key, so the old entry is removed first and a later
                // Attach replaces the earlier error.
                Failures.Remove(response);
                Failures.Add(response, error);
            }
        }

        public static Exception? Get(IResponse? response) =>
            response is not null && Failures.TryGetValue(response, out var error) ? error : null;
    }
}
