namespace AngleSharp.Generators
{
    using Microsoft.CodeAnalysis;
    using System;

    /// <summary>
    /// Emits the DOM registration of the compilation's own assembly into the class that the
    /// MSBuild property AngleSharpDomRegistration names.
    /// </summary>
    [Generator]
    public sealed class DomGenerator : IIncrementalGenerator
    {
        const String Property = "build_property.AngleSharpDomRegistration";

        /// <inheritdoc />
        public void Initialize(IncrementalGeneratorInitializationContext context)
        {
            var names = context.AnalyzerConfigOptionsProvider.Select((options, _) =>
                options.GlobalOptions.TryGetValue(Property, out var value) ? value.Trim() : String.Empty);

            context.RegisterSourceOutput(context.CompilationProvider.Combine(names), (spc, pair) =>
            {
                var compilation = pair.Left;
                var name = pair.Right;

                // Without a name, or without the registry that the emitted code references,
                // nothing is emitted.
                if (name.Length == 0 || compilation.GetTypeByMetadataName("AngleSharp.Scripting.DomRegistry") == null)
                {
                    return;
                }

                var model = new DomModel(compilation, spc.ReportDiagnostic, spc.CancellationToken);
                spc.AddSource(name + ".g.cs", new DomEmitter(model).Emit(name));
            });
        }
    }
}
