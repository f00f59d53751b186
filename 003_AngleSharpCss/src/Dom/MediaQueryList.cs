namespace AngleSharp.Css.Dom;

using AngleSharp.Css.Dom.Events;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;
using System;
using System.ComponentModel;

/// <summary>
/// The live media query list of matchMedia: it is evaluated again whenever the device tells of
/// a change to its values, and fires change when its result flips.
/// </summary>
internal sealed class MediaQueryList : EventTarget, IMediaQueryList
{
    private readonly MediaList _media;
    private readonly IRenderDevice _device;

    public MediaQueryList(IBrowsingContext? context, IRenderDevice device, String mediaText)
    {
        _media = new MediaList(context);
        _media.SetMediaText(mediaText, false);
        _device = device;
        IsMatched = _media.Validate(device);

        if (device is INotifyPropertyChanged notifying)
        {
            notifying.PropertyChanged += (_, _) => Update();
        }
    }

    public String MediaText => _media.MediaText;

    public Boolean IsMatched { get; private set; }

    public event DomEventHandler Changed
    {
        add => AddEventListener("change", value);
        remove => RemoveEventListener("change", value);
    }

    private void Update()
    {
        var matches = _media.Validate(_device);

        if (matches != IsMatched)
        {
            IsMatched = matches;
            Dispatch(new MediaQueryListEvent("change", false, false, MediaText, matches));
        }
    }
}
