namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;

    /// <summary>
    /// The diagnostics that a generation run reports.
    /// </summary>
    static class Diagnostics
    {
        const String Category = "AngleSharp.Generators";

        /// <summary>A member that is not bound, or bound in a reduced form: {0} member, {1} owner, {2} reason.</summary>
        public static readonly DiagnosticDescriptor Skipped = new DiagnosticDescriptor(
            "ASG001", "DOM member skipped", "'{0}' of '{1}': {2}", Category, DiagnosticSeverity.Warning, isEnabledByDefault: true);

        /// <summary>An emitted name that collides with another member: {0} member, {1} target.</summary>
        public static readonly DiagnosticDescriptor Collision = new DiagnosticDescriptor(
            "ASG002", "DOM name collision", "The DOM name of '{0}' collides with '{1}'", Category, DiagnosticSeverity.Warning, isEnabledByDefault: true);

        /// <summary>A DomExposed target that no catalogued type has: {0} holder, {1} target.</summary>
        public static readonly DiagnosticDescriptor Unresolved = new DiagnosticDescriptor(
            "ASG003", "DOM target unresolved", "'{0}' is exposed on '{1}', which is no known DOM type", Category, DiagnosticSeverity.Warning, isEnabledByDefault: true);
    }
}
