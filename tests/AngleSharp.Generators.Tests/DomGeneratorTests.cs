/*
 * Runs the DomGenerator source generator on small in-memory C# sources and checks both the code it
 * emits and the diagnostics it reports. Run compiles the source against the runtime assemblies and
 * the DomRegistry assembly. It passes the generated class name through the
 * build_property.AngleSharpDomRegistration global option and returns the updated compilation and
 * the generator's diagnostics. Tests that need behavior emit that compilation, load it, call the
 * generated static Register method into a RecordingRegistry, then read or call members by their
 * DOM names.
 */
namespace AngleSharp.Generators.Tests;

using AngleSharp.Scripting;
using AngleSharp.Stubs;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Diagnostics;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

public class DomGeneratorTests
{
    /// <summary>
    /// The sample has one of each kind the generator handles: a property, a method, a ref method it
    /// must skip, an event handler, a named indexer, a literals enum, an init-only property and an
    /// extension method joined to Widget through DomExposed.
    /// </summary>
    const String Sample = """
        using AngleSharp.Attributes;
        using AngleSharp.Dom;
        namespace Sample
        {
            [DomName("Widget")]
            public interface IWidget
            {
                [DomName("label")] string Label { get; set; }
                [DomName("twice")] int Twice(int x);
                [DomName("bump")] void Bump(ref int x);
                [DomName("onping")] event DomEventHandler Ping;
                [DomAccessor(Accessors.Getter | Accessors.Setter)] string this[string key] { get; set; }
            }
            [DomLiterals] public enum Mode { [DomName("on")] On, [DomName("off")] Off }
            [DomName("Tag")] public class Tag { [DomName("name")] public string Name { get; init; } }
            [DomExposed("Widget")]
            public static class WidgetExtensions
            {
                [DomName("shout")] public static string Shout(this IWidget w) => w.Label.ToUpperInvariant();
            }
            public class Widget : IWidget
            {
                public string Label { get; set; }
                public int Twice(int x) => 2 * x;
                public void Bump(ref int x) => x++;
                public event DomEventHandler Ping;
                private readonly System.Collections.Generic.Dictionary<string, string> _items = new();
                public string this[string key] { get => _items[key]; set => _items[key] = value; }
            }
        }
        """;

    [Fact]
    public void EmitsARegistrationThatCompilesAndDeclaresTheSample()
    {
        // The generator emits the class named by the option. The compile must succeed with no
        // errors, or the diagnostics become the failure message.
        var output = Run("Sample.SampleDom").Output;
        using var stream = new MemoryStream();
        var result = output.Emit(stream);
        Assert.True(result.Success, String.Join("\n", result.Diagnostics));
        var assembly = Assembly.Load(stream.ToArray());
        var registry = new RecordingRegistry();
        // Register is bound as a DomRegistration delegate and called with the recording registry,
        // filling its Types and LiteralGroups.
        assembly.GetType("Sample.SampleDom")!.GetMethod("Register")!.CreateDelegate<DomRegistration>()(registry);

        var widget = registry.Types["Widget"];
        var instance = Activator.CreateInstance(assembly.GetType("Sample.Widget")!)!;
        // The ref method Bump is left out, and the indexer is not listed as a member. The
        // extension method shout is added last after the interface members.
        Assert.Equal(["label", "twice", "onping", "shout"], widget.Members.Keys);
        Assert.Equal(MemberKind.EventHandler, widget["onping"].Kind);
        widget["label"].Set!(instance, "hi");
        Assert.Equal("hi", widget["label"].Get!(instance));
        Assert.Equal(42, widget["twice"].Call(instance, 21));
        Assert.Equal("HI", widget["shout"].Call(instance));
        // The indexer marked with Getter and Setter appears as the named getter and setter, backed
        // by Widget's dictionary.
        widget.NamedSetter!(instance, "key", "value");
        Assert.Equal("value", widget.NamedGetter!(instance, "key"));
        // The only literal group holds the DomName values of the enum members, in declaration
        // order.
        Assert.Equal(["on", "off"], registry.LiteralGroups.Single().Value.Values);
        // An init-only property gets no script setter.
        Assert.Null(registry.Types["Tag"]["name"].Set);
    }

    [Fact]
    public void ReportsAMethodWithARefParameterAsSkipped()
    {
        // Exactly one diagnostic is reported for the sample. It is ASG001, names Bump and points
        // into the source.
        var skipped = Assert.Single(Run("Sample.SampleDom").Diagnostics);
        Assert.Equal("ASG001", skipped.Id);
        Assert.Contains("'Bump'", skipped.GetMessage());
        Assert.True(skipped.Location.IsInSource);
    }

    [Fact]
    public void ReportsAMethodThatSharesItsDomNameWithAProperty()
    {
        // A method and a property with the same DomName give ASG002, which names the method
        // GetValue.
        var collision = Assert.Single(Run("Sample.SampleDom", """
            using AngleSharp.Attributes;
            [DomName("Gauge")]
            public interface IGauge
            {
                [DomName("value")] int Value { get; }
                [DomName("value")] int GetValue();
            }
            """).Diagnostics);
        Assert.Equal("ASG002", collision.Id);
        Assert.Contains("'GetValue'", collision.GetMessage());
    }

    [Fact]
    public void EmitsAScriptSetterOnlyForAPublicSet()
    {
        using var stream = new MemoryStream();
        Assert.True(Run("Sample.SampleDom", """
            using AngleSharp.Attributes;
            [DomName("Gate")]
            public class Gate
            {
                [DomName("open")] public bool Open { get; set; }
                [DomName("state")] public string State { get; internal set; }
                [DomName("count")] public static int Count { get; internal set; }
            }
            """).Output.Emit(stream).Success);
        var registry = new RecordingRegistry();
        Assembly.Load(stream.ToArray()).GetType("Sample.SampleDom")!.GetMethod("Register")!.CreateDelegate<DomRegistration>()(registry);

        Assert.NotNull(registry.Types["Gate"]["open"].Set);
        // A setter is emitted only for a public set. An internal set, whether instance or static,
        // leaves Set null.
        Assert.Null(registry.Types["Gate"]["state"].Set);
        Assert.Null(registry.Types["Gate"]["count"].Set);
    }

    [Fact]
    public void EmitsNothingWithoutTheProperty()
    {
        // With no option given, no code is generated: the compilation still holds only the input
        // tree, and nothing is reported.
        var (output, diagnostics) = Run(null);
        Assert.Single(output.SyntaxTrees);
        Assert.Empty(diagnostics);
    }

    static (Compilation Output, ImmutableArray<Diagnostic> Diagnostics) Run(String? name, String source = Sample)
    {
        // The folder of the core library marks which trusted platform assemblies belong to the
        // running runtime, so only those are referenced.
        var runtime = Path.GetDirectoryName(typeof(Object).Assembly.Location);
        var references = ((String)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!).Split(Path.PathSeparator)
            .Where(m => Path.GetDirectoryName(m) == runtime)
            .Append(typeof(DomRegistry).Assembly.Location)
            .Select(m => MetadataReference.CreateFromFile(m));
        var compilation = CSharpCompilation.Create("Sample", [CSharpSyntaxTree.ParseText(source)], references,
            new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));
        // An empty dictionary means the option is missing, which turns the generator off.
        var options = new Options(name == null ? [] : new() { ["build_property.AngleSharpDomRegistration"] = name });
        CSharpGeneratorDriver.Create([new DomGenerator().AsSourceGenerator()], optionsProvider: options)
            .RunGeneratorsAndUpdateCompilation(compilation, out var output, out var diagnostics);
        return (output, diagnostics);
    }

    /// <summary>
    /// Gives the generator the test's values as global options and no options for each syntax tree
    /// or extra file.
    /// </summary>
    sealed class Options(Dictionary<String, String> values) : AnalyzerConfigOptionsProvider
    {
        public override AnalyzerConfigOptions GlobalOptions { get; } = new Values(values);

        public override AnalyzerConfigOptions GetOptions(SyntaxTree tree) => new Values([]);

        public override AnalyzerConfigOptions GetOptions(AdditionalText textFile) => new Values([]);
    }

    sealed class Values(Dictionary<String, String> values) : AnalyzerConfigOptions
    {
        /// <summary>
        /// The null-forgiving out is needed because a missing key leaves value null, and the return
        /// value then tells the caller the key was not found.
        /// </summary>
        public override Boolean TryGetValue(String key, out String value) => values.TryGetValue(key, out value!);
    }
}
