namespace AngleSharp.Css;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

/// <summary>
/// The device that a document is shown on: media queries, viewport units and the device pixel
/// ratio are evaluated against it. A host hands it in as a service of the context.
/// </summary>
public interface IRenderDevice
{
    /// <summary>Gets the resolution in dots per inch; 96 is a device pixel ratio of 1.</summary>
    Int32 Resolution { get; }

    /// <summary>Gets the width of the viewport in CSS pixels.</summary>
    Int32 ViewPortWidth { get; }

    /// <summary>Gets the height of the viewport in CSS pixels.</summary>
    Int32 ViewPortHeight { get; }
}

/// <summary>
/// The device used when the context hands in none: a 1024×768 screen at 96 dpi. It tells of a
/// change to its values, so that live media query lists follow it.
/// </summary>
public sealed class DefaultRenderDevice : IRenderDevice, INotifyPropertyChanged
{
    private Int32 _resolution = 96, _width = 1024, _height = 768;

    /// <inheritdoc />
    public Int32 Resolution { get => _resolution; set => Set(ref _resolution, value); }

    /// <inheritdoc />
    public Int32 ViewPortWidth { get => _width; set => Set(ref _width, value); }

    /// <inheritdoc />
    public Int32 ViewPortHeight { get => _height; set => Set(ref _height, value); }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    private void Set(ref Int32 field, Int32 value, [CallerMemberName] String name = "")
    {
        if (field != value)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
