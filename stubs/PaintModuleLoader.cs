// Stand-in for the module loading of a script engine's paint worklet (IPaintWorkletModuleLoader of
// 003): this project runs no script. A script engine fetches the module and runs its script in the
// worklet's global scope; here a module is a .NET delegate kept under its address, run in the
// scope when the address is loaded.
namespace AngleSharp.Stubs;

using AngleSharp.Css.Painting;
using AngleSharp.Dom;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Loads paint worklet modules that are .NET delegates kept by address.
/// </summary>
public sealed class PaintModuleLoader : IPaintWorkletModuleLoader
{
    private readonly Dictionary<String, Action<PaintWorkletGlobalScope>> _modules = new();

    /// <summary>
    /// Keeps the module under its absolute address.
    /// </summary>
    public PaintModuleLoader Add(String address, Action<PaintWorkletGlobalScope> module)
    {
        _modules[address] = module;
        return this;
    }

    /// <inheritdoc />
    public Task LoadAsync(PaintWorkletGlobalScope scope, Url url, CancellationToken cancellationToken)
    {
        // A module that cannot be had fails the load with an AbortError, as a failed fetch does.
        if (cancellationToken.IsCancellationRequested || !_modules.TryGetValue(url.Href, out var module))
        {
            return Task.FromException(new DomException(DomError.Abort));
        }

        try
        {
            module(scope);
            return Task.CompletedTask;
        }
        catch (Exception ex)
        {
            return Task.FromException(ex);
        }
    }
}
