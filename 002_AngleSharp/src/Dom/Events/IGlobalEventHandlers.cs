namespace AngleSharp.Dom.Events;

using AngleSharp.Attributes;
using AngleSharp.Dom;

/// <summary>
/// The event handlers shared by elements, documents and windows.
/// </summary>
[DomName("GlobalEventHandlers")]
[DomNoInterfaceObject]
public interface IGlobalEventHandlers
{
    /// <summary>
    /// Fired on the abort event.
    /// </summary>
    [DomName("onabort")]
    event DomEventHandler Aborted;

    /// <summary>
    /// Fired on the blur event.
    /// </summary>
    [DomName("onblur")]
    event DomEventHandler Blurred;

    /// <summary>
    /// Fired on the cancel event.
    /// </summary>
    [DomName("oncancel")]
    event DomEventHandler Cancelled;

    /// <summary>
    /// Fired on the canplay event.
    /// </summary>
    [DomName("oncanplay")]
    event DomEventHandler CanPlay;

    /// <summary>
    /// Fired on the canplaythrough event.
    /// </summary>
    [DomName("oncanplaythrough")]
    event DomEventHandler CanPlayThrough;

    /// <summary>
    /// Fired on the change event.
    /// </summary>
    [DomName("onchange")]
    event DomEventHandler Changed;

    /// <summary>
    /// Fired on the click event.
    /// </summary>
    [DomName("onclick")]
    event DomEventHandler Clicked;

    /// <summary>
    /// Fired on the cuechange event.
    /// </summary>
    [DomName("oncuechange")]
    event DomEventHandler CueChanged;

    /// <summary>
    /// Fired on the dblclick event.
    /// </summary>
    [DomName("ondblclick")]
    event DomEventHandler DoubleClick;

    /// <summary>
    /// Fired on the drag event.
    /// </summary>
    [DomName("ondrag")]
    event DomEventHandler Drag;

    /// <summary>
    /// Fired on the dragend event.
    /// </summary>
    [DomName("ondragend")]
    event DomEventHandler DragEnd;

    /// <summary>
    /// Fired on the dragenter event.
    /// </summary>
    [DomName("ondragenter")]
    event DomEventHandler DragEnter;

    /// <summary>
    /// Fired on the dragexit event.
    /// </summary>
    [DomName("ondragexit")]
    event DomEventHandler DragExit;

    /// <summary>
    /// Fired on the dragleave event.
    /// </summary>
    [DomName("ondragleave")]
    event DomEventHandler DragLeave;

    /// <summary>
    /// Fired on the dragover event.
    /// </summary>
    [DomName("ondragover")]
    event DomEventHandler DragOver;

    /// <summary>
    /// Fired on the dragstart event.
    /// </summary>
    [DomName("ondragstart")]
    event DomEventHandler DragStart;

    /// <summary>
    /// Fired on the drop event.
    /// </summary>
    [DomName("ondrop")]
    event DomEventHandler Dropped;

    /// <summary>
    /// Fired on the durationchange event.
    /// </summary>
    [DomName("ondurationchange")]
    event DomEventHandler DurationChanged;

    /// <summary>
    /// Fired on the emptied event.
    /// </summary>
    [DomName("onemptied")]
    event DomEventHandler Emptied;

    /// <summary>
    /// Fired on the ended event.
    /// </summary>
    [DomName("onended")]
    event DomEventHandler Ended;

    /// <summary>
    /// Fired on the error event.
    /// </summary>
    [DomName("onerror")]
    event DomEventHandler Error;

    /// <summary>
    /// Fired on the focus event.
    /// </summary>
    [DomName("onfocus")]
    event DomEventHandler Focused;

    /// <summary>
    /// Fired on the input event.
    /// </summary>
    [DomName("oninput")]
    event DomEventHandler Input;

    /// <summary>
    /// Fired on the invalid event.
    /// </summary>
    [DomName("oninvalid")]
    event DomEventHandler Invalid;

    /// <summary>
    /// Fired on the keydown event.
    /// </summary>
    [DomName("onkeydown")]
    event DomEventHandler KeyDown;

    /// <summary>
    /// Fired on the keypress event.
    /// </summary>
    [DomName("onkeypress")]
    event DomEventHandler KeyPress;

    /// <summary>
    /// Fired on the keyup event.
    /// </summary>
    [DomName("onkeyup")]
    event DomEventHandler KeyUp;

    /// <summary>
    /// Fired on the load event.
    /// </summary>
    [DomName("onload")]
    event DomEventHandler Loaded;

    /// <summary>
    /// Fired on the loadeddata event.
    /// </summary>
    [DomName("onloadeddata")]
    event DomEventHandler LoadedData;

    /// <summary>
    /// Fired on the loadedmetadata event.
    /// </summary>
    [DomName("onloadedmetadata")]
    event DomEventHandler LoadedMetadata;

    /// <summary>
    /// Fired on the loadstart event.
    /// </summary>
    [DomName("onloadstart")]
    event DomEventHandler Loading;

    /// <summary>
    /// Fired on the mousedown event.
    /// </summary>
    [DomName("onmousedown")]
    event DomEventHandler MouseDown;

    /// <summary>
    /// Fired on the mouseenter event.
    /// </summary>
    [DomName("onmouseenter")]
    event DomEventHandler MouseEnter;

    /// <summary>
    /// Fired on the mouseleave event.
    /// </summary>
    [DomName("onmouseleave")]
    event DomEventHandler MouseLeave;

    /// <summary>
    /// Fired on the mousemove event.
    /// </summary>
    [DomName("onmousemove")]
    event DomEventHandler MouseMove;

    /// <summary>
    /// Fired on the mouseout event.
    /// </summary>
    [DomName("onmouseout")]
    event DomEventHandler MouseOut;

    /// <summary>
    /// Fired on the mouseover event.
    /// </summary>
    [DomName("onmouseover")]
    event DomEventHandler MouseOver;

    /// <summary>
    /// Fired on the mouseup event.
    /// </summary>
    [DomName("onmouseup")]
    event DomEventHandler MouseUp;

    /// <summary>
    /// Fired on the mousewheel event.
    /// </summary>
    [DomName("onmousewheel")]
    event DomEventHandler MouseWheel;

    /// <summary>
    /// Fired on the pause event.
    /// </summary>
    [DomName("onpause")]
    event DomEventHandler Paused;

    /// <summary>
    /// Fired on the play event.
    /// </summary>
    [DomName("onplay")]
    event DomEventHandler Played;

    /// <summary>
    /// Fired on the playing event.
    /// </summary>
    [DomName("onplaying")]
    event DomEventHandler Playing;

    /// <summary>
    /// Fired on the progress event.
    /// </summary>
    [DomName("onprogress")]
    event DomEventHandler Progress;

    /// <summary>
    /// Fired on the ratechange event.
    /// </summary>
    [DomName("onratechange")]
    event DomEventHandler RateChanged;

    /// <summary>
    /// Fired on the reset event.
    /// </summary>
    [DomName("onreset")]
    event DomEventHandler Resetted;

    /// <summary>
    /// Fired on the resize event.
    /// </summary>
    [DomName("onresize")]
    event DomEventHandler Resized;

    /// <summary>
    /// Fired on the scroll event.
    /// </summary>
    [DomName("onscroll")]
    event DomEventHandler Scrolled;

    /// <summary>
    /// Fired on the seeked event.
    /// </summary>
    [DomName("onseeked")]
    event DomEventHandler Seeked;

    /// <summary>
    /// Fired on the seeking event.
    /// </summary>
    [DomName("onseeking")]
    event DomEventHandler Seeking;

    /// <summary>
    /// Fired on the select event.
    /// </summary>
    [DomName("onselect")]
    event DomEventHandler Selected;

    /// <summary>
    /// Fired on the beforetoggle event.
    /// </summary>
    [DomName("onbeforetoggle")]
    event DomEventHandler BeforeToggle;

    /// <summary>
    /// Fired on the show event.
    /// </summary>
    [DomName("onshow")]
    event DomEventHandler Shown;

    /// <summary>
    /// Fired on the stalled event.
    /// </summary>
    [DomName("onstalled")]
    event DomEventHandler Stalled;

    /// <summary>
    /// Fired on the submit event.
    /// </summary>
    [DomName("onsubmit")]
    event DomEventHandler Submitted;

    /// <summary>
    /// Fired on the suspend event.
    /// </summary>
    [DomName("onsuspend")]
    event DomEventHandler Suspended;

    /// <summary>
    /// Fired on the timeupdate event.
    /// </summary>
    [DomName("ontimeupdate")]
    event DomEventHandler TimeUpdated;

    /// <summary>
    /// Fired on the toggle event.
    /// </summary>
    [DomName("ontoggle")]
    event DomEventHandler Toggled;

    /// <summary>
    /// Fired on the volumechange event.
    /// </summary>
    [DomName("onvolumechange")]
    event DomEventHandler VolumeChanged;

    /// <summary>
    /// Fired on the waiting event.
    /// </summary>
    [DomName("onwaiting")]
    event DomEventHandler Waiting;
}
