using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom;

/// <summary>
/// Represents a service worker instance.
/// </summary>
[DomName("ServiceWorker")]
public sealed class ServiceWorker : EventTarget
{
    private ServiceWorkerState _state;

    internal ServiceWorker(
        ServiceWorkerRegistration registration,
        String scriptUrl,
        WorkerType type)
    {
        Registration = registration;
        ScriptUrl = scriptUrl;
        Type = type;
        // Each worker starts in Parsed; state changes come through SetState.
        _state = ServiceWorkerState.Parsed;
    }

    /// <summary>
    /// The URL of the service worker script.
    /// </summary>
    [DomName("scriptURL")]
    public String ScriptUrl { get; }

    /// <summary>
    /// The current lifecycle state.
    /// </summary>
    [DomName("state")]
    public ServiceWorkerState State => _state;

    /// <summary>
    /// The type used to load the script.
    /// </summary>
    public WorkerType Type { get; }

    /// <summary>
    /// The registration that owns this instance.
    /// </summary>
    public ServiceWorkerRegistration Registration { get; }

    /// <summary>
    /// Raised when the lifecycle state changes.
    /// </summary>
    [DomName("onstatechange")]
    public event DomEventHandler? StateChanged
    {
        add => AddEventListener(ServiceWorkerEventNames.StateChange, value);
        remove => RemoveEventListener(ServiceWorkerEventNames.StateChange, value);
    }

    /// <summary>
    /// Sends a message to this service worker.
    /// </summary>
    [DomName("postMessage")]
    public void PostMessage(Object? message)
    {
        // Messages to a redundant worker are dropped silently.
        if (_state != ServiceWorkerState.Redundant)
            Registration.Registry.Platform.PostMessage(this, message);
    }

    /// <summary>
    /// Setting the same state again fires no event.
    /// </summary>
    internal void SetState(ServiceWorkerState state)
    {
        if (_state == state)
            return;

        _state = state;
        Dispatch(new Event(ServiceWorkerEventNames.StateChange));
    }
}

internal static class ServiceWorkerEventNames
{
    public static readonly String StateChange = "statechange";
    public static readonly String UpdateFound = "updatefound";
    public static readonly String ControllerChange = "controllerchange";
}
