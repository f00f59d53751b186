/*
 * Keeps one worklet per document, holding its paint registrations by name. For creates the worklet
 * on demand, and Find only looks it up. The weak table lets a worklet live as long as its
 * document. Registration builds the snapshot outside the lock and then replaces the whole
 * dictionary under the lock, so readers use a published dictionary without locking.
 */
namespace AngleSharp.Css.Painting;

using AngleSharp.Attributes;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Implementation of CSS Paint API worklets.
/// </summary>
[DomName("Worklet")]
public sealed class PaintWorklet
{
    #region Fields

    private static readonly ConditionalWeakTable<IDocument, PaintWorklet> Worklets = new();

    private readonly Object _lock = new();
    /// <summary>
    /// A published dictionary is never changed in place; RegisterPaint swaps in a copy. Ordinal
    /// keys make names case-sensitive.
    /// </summary>
    private Dictionary<String, PaintRegistration> _registrations = new(StringComparer.Ordinal);

    #endregion

    #region ctor

    private PaintWorklet(IDocument document)
    {
        Document = document;
        GlobalScope = new PaintWorkletGlobalScope(this);
    }

    internal static PaintWorklet For(IDocument document) =>
        Worklets.GetValue(document, doc => new PaintWorklet(doc));

    internal static PaintWorklet Find(IDocument document) =>
        Worklets.TryGetValue(document, out var worklet) ? worklet : null;

    #endregion

    #region Properties

    public IDocument Document { get; }

    public PaintWorkletGlobalScope GlobalScope { get; }

    /// <summary>
    /// Divides the device resolution by 96, so 192 gives 2.0. A missing device or a null or
    /// non-positive resolution gives 1.0.
    /// </summary>
    public Double DevicePixelRatio =>
        Document.Context?.GetService<IRenderDevice>()?.Resolution is Int32 resolution && resolution > 0
            ? resolution / 96.0
            : 1.0;

    /// <summary>
    /// The keys are copied, so later registrations do not change the returned collection.
    /// </summary>
    public IReadOnlyCollection<String> Names => _registrations.Keys.ToArray();

    #endregion

    #region Methods

    /// <summary>
    /// Runs the provided worklet module from the document base URL.
    /// </summary>
    [DomName("addModule")]
    public Task AddModule(
        String moduleUrl,
        CancellationToken cancellationToken = default)
    {
        if (moduleUrl is null)
        {
            throw new ArgumentNullException(nameof(moduleUrl));
        }

        var baseUrl = Document.BaseUrl;
        // Without a base URL the module URL is parsed on its own. An invalid result faults the
        // task with a syntax error rather than throwing.
        var resolved = baseUrl != null ? new AngleSharp.Dom.Url(baseUrl, moduleUrl) : Url.Create(moduleUrl);
        if (resolved.IsInvalid)
        {
            return Task.FromException(new DomException(DomError.Syntax));
        }

        var loader = Document.Context?.GetService<IPaintWorkletModuleLoader>();
        if (loader is null)
        {
            return Task.FromException(
                new DomException(DomError.NotSupported));
        }

        return loader.LoadAsync(GlobalScope, resolved, cancellationToken);
    }

    public void RegisterPaint(String name, IPaintDefinition definition)
    {
        if (name is null)
        {
            throw new ArgumentNullException(nameof(name));
        }

        if (definition is null)
        {
            throw new ArgumentNullException(nameof(definition));
        }

        if (name.Length == 0)
        {
            throw new ArgumentException("The name of a paint definition must not be empty.", nameof(name));
        }

        // This early check avoids building a registration for a taken name. It is repeated under
        // the lock in case another thread registers the same name in between.
        if (Contains(name))
        {
            throw new DomException(DomError.InvalidModification);
        }

        // Built outside the lock, so an invalid syntax throws before any state changes.
        var registration = PaintRegistration.Create(Document.Context, name, definition);

        lock (_lock)
        {
            if (_registrations.ContainsKey(name))
            {
                throw new DomException(DomError.InvalidModification);
            }

            var next = new Dictionary<String, PaintRegistration>(
                _registrations, StringComparer.Ordinal);
            next[name] = registration;
            _registrations = next;
        }
    }

    public Boolean Contains(String name) =>
        name != null && _registrations.ContainsKey(name);

    public IPaintDefinition Get(String name) => Find(name)?.Definition;

    public IReadOnlyList<String> GetInputProperties(String name) =>
        Find(name)?.InputProperties;

    internal PaintRegistration Find(String name) =>
        name != null && _registrations.TryGetValue(name, out var registration)
            ? registration
            : null;

    #endregion
}
