/*
 * Registers script bindings for the HTML media, menu, menu item and meta element interfaces in a
 * DomRegistry. Each registration maps a script-visible name to an interface member through
 * lambdas. Properties given only a getter are read-only, and those with a second lambda can be
 * assigned. Event handlers pair a subscribe lambda with an unsubscribe lambda. Each method here
 * takes the registry and adds to it, and none reads state from the others.
 */
namespace AngleSharp.Scripting
{
    using AngleSharp.Css.Dom;
    using AngleSharp.Dom;
    using AngleSharp.Html.Dom;
    using AngleSharp.Html;
    using AngleSharp.Media.Dom;
    using AngleSharp.Text;
    using System;

    public static partial class CoreDom
    {
        /// <summary>
        /// Builds the HTMLMediaElement binding as one fluent chain split across three statements,
        /// each continuing on the registration returned by the previous one.
        /// </summary>
        private static void R54(DomRegistry registry)
        {
            // Every EventHandler entry takes the script name, then a lambda that attaches handler
            // h to the matching .NET event, then one that detaches it, so the two lambdas must
            // always name the same event.
            DomTypeRegistration<IHtmlMediaElement> mediaRegistration = registry.Type<IHtmlMediaElement>("HTMLMediaElement").Inherits<IHtmlElement>().EventHandler("oncanplay", (t, h) =>
            {
                // Attaches the script handler to CanPlay, and the lambda below detaches it from
                // the same event.
                t.CanPlay += h;
            }, (t, h) =>
            {
                t.CanPlay -= h;
            }).EventHandler("oncanplaythrough", (t, h) =>
            {
                t.CanPlayThrough += h;
            }, (t, h) =>
            {
                t.CanPlayThrough -= h;
            }).EventHandler("ondurationchange", (t, h) =>
            {
                t.DurationChanged += h;
            }, (t, h) =>
            {
                t.DurationChanged -= h;
            }).EventHandler("onemptied", (t, h) =>
            {
                t.Emptied += h;
            }, (t, h) =>
            {
                t.Emptied -= h;
            }).EventHandler("onended", (t, h) =>
            {
                t.Ended += h;
            }, (t, h) =>
            {
                t.Ended -= h;
            }).EventHandler("onloadeddata", (t, h) =>
            {
                t.LoadedData += h;
            }, (t, h) =>
            {
                t.LoadedData -= h;
            }).EventHandler("onloadedmetadata", (t, h) =>
            {
                t.LoadedMetadata += h;
            }, (t, h) =>
            {
                t.LoadedMetadata -= h;
            }).EventHandler("onpause", (t, h) =>
            {
                t.Paused += h;
            }, (t, h) =>
            {
                t.Paused -= h;
            }).EventHandler("onplay", (t, h) =>
            {
                t.Played += h;
            }, (t, h) =>
            {
                t.Played -= h;
            }).EventHandler("onplaying", (t, h) =>
            {
                t.Playing += h;
            }, (t, h) =>
            {
                t.Playing -= h;
            }).EventHandler("onratechange", (t, h) =>
            {
                t.RateChanged += h;
            }, (t, h) =>
            {
                t.RateChanged -= h;
            }).EventHandler("ontimeupdate", (t, h) =>
            {
                t.TimeUpdated += h;
            }, (t, h) =>
            {
                t.TimeUpdated -= h;
            }).EventHandler("onvolumechange", (t, h) =>
            {
                t.VolumeChanged += h;
            }, (t, h) =>
            {
                t.VolumeChanged -= h;
            }).EventHandler("onwaiting", (t, h) =>
            {
                t.Waiting += h;
            }, (t, h) =>
            {
                t.Waiting -= h;
            }).Property("buffered", (t) => t.BufferedTime).Property("seekable", (t) => t.SeekableTime).Property("played", (t) => t.PlayedTime);
            // Numeric playback values are cast to double so that script always reads a double,
            // whatever numeric type the interface returns; the setters assign v back directly.
            DomTypeRegistration<IHtmlMediaElement> mediaRegistrationContinued = mediaRegistration.Property("duration", (t) => (double)t.Duration).Property("currentTime", (t) => (double)t.CurrentTime, (t, v) =>
            {
                // Assigning currentTime from script goes straight to CurrentTime, so any clamping
                // or seeking is left to the element.
                t.CurrentTime = v;
            }).Property("defaultPlaybackRate", (t) => (double)t.DefaultPlaybackRate, (t, v) =>
            {
                t.DefaultPlaybackRate = v;
            }).Property("playbackRate", (t) => (double)t.PlaybackRate, (t, v) =>
            {
                t.PlaybackRate = v;
            }).Property("volume", (t) => (double)t.Volume, (t, v) =>
            {
                t.Volume = v;
            }).Property("muted", (t) => t.IsMuted, (t, v) =>
            {
                t.IsMuted = v;
            }).Property("paused", (t) => t.IsPaused).Property("readyState", (t) => t.ReadyState).Property("playbackState", (t) => t.PlaybackState).Method("pause", (t, a) =>
            {
                // pause is registered with an empty DomSignature, so it is declared with no
                // parameters and script arguments are not read.
                t.Pause();
            }, new DomSignature()).Property("src", (t) => t.Source, (t, v) =>
            {
                t.Source = v;
            }).Property("crossOrigin", (t) => t.CrossOrigin, (t, v) =>
            {
                t.CrossOrigin = v;
            }).Property("preload", (t) => t.Preload, (t, v) =>
            {
                t.Preload = v;
            }).Property("mediaGroup", (t) => t.MediaGroup, (t, v) =>
            {
                t.MediaGroup = v;
            }).Property("networkState", (t) => t.NetworkState).Property("seeking", (t) => t.IsSeeking);
            // The tail of the chain adds read-only state, boolean attribute reflections and the
            // methods. audioTracks, videoTracks and textTracks carry DomPropertyFlags.SameObject
            // with a null setter, so they are read-only and flagged as returning the same object
            // each time. canPlayType reads argument 0 as a string. addTextTrack's signature
            // declares three string parameters: argument 0 is read directly, while arguments 1 and
            // 2 fall back to null when absent, and the result is cast to ITextTrack?. play returns
            // the value of HtmlMediaElementExtensions.PlayAsync to the caller.
            mediaRegistrationContinued.Property("currentSrc", (t) => t.CurrentSource).Property("error", (t) => t.MediaError).Property("controller", (t) => t.Controller).Property("ended", (t) => t.IsEnded).Property("autoplay", (t) => t.IsAutoplay, (t, v) =>
            {
                t.IsAutoplay = v;
            }).Property("loop", (t) => t.IsLoop, (t, v) =>
            {
                t.IsLoop = v;
            }).Property("controls", (t) => t.IsShowingControls, (t, v) =>
            {
                t.IsShowingControls = v;
            }).Property("defaultMuted", (t) => t.IsDefaultMuted, (t, v) =>
            {
                t.IsDefaultMuted = v;
            }).Property("startDate", (t) => t.StartDate).Property("audioTracks", (t) => t.AudioTracks, null, DomPropertyFlags.SameObject).Property("videoTracks", (t) => t.VideoTracks, null, DomPropertyFlags.SameObject).Property("textTracks", (t) => t.TextTracks, null, DomPropertyFlags.SameObject).Method("load", (t, a) =>
            {
                // load forwards to Load with no arguments, and its DomSignature declares no
                // parameters.
                t.Load();
            }, new DomSignature()).Method("canPlayType", (t, a) => t.CanPlayType(a.Get<string>(0)), new DomSignature(1, false, typeof(String))).Method("addTextTrack", (t, a) => (ITextTrack?)t.AddTextTrack(a.Get<string>(0), a.Get<string?>(1, null), a.Get<string?>(2, null)), new DomSignature(1, false, typeof(String), typeof(String), typeof(String))).Method("play", (t, a) => HtmlMediaElementExtensions.PlayAsync(t), new DomSignature());
        }

        /// <summary>
        /// Registers HTMLMenuElement with two read-write string reflections on top of the
        /// IHtmlElement binding.
        /// </summary>
        private static void R55(DomRegistry registry)
        {
            // Both label and type get a getter and a setter, so script can read and assign them.
            registry.Type<IHtmlMenuElement>("HTMLMenuElement").Inherits<IHtmlElement>().Property("label", (t) => t.Label, (t, v) =>
            {
                t.Label = v;
            }).Property("type", (t) => t.Type, (t, v) =>
            {
                t.Type = v;
            });
        }

        /// <summary>
        /// Registers HTMLMenuItemElement with its command reference and its menu item attributes.
        /// </summary>
        private static void R56(DomRegistry registry)
        {
            // command has only a getter, so it is read-only from script. The remaining properties
            // each pair a getter with a setter.
            registry.Type<IHtmlMenuItemElement>("HTMLMenuItemElement").Inherits<IHtmlElement>().Property("command", (t) => t.Command).Property("type", (t) => t.Type, (t, v) =>
            {
                t.Type = v;
            }).Property("label", (t) => t.Label, (t, v) =>
            {
                t.Label = v;
            }).Property("icon", (t) => t.Icon, (t, v) =>
            {
                t.Icon = v;
            }).Property("disabled", (t) => t.IsDisabled, (t, v) =>
            {
                t.IsDisabled = v;
            }).Property("checked", (t) => t.IsChecked, (t, v) =>
            {
                t.IsChecked = v;
            }).Property("default", (t) => t.IsDefault, (t, v) =>
            {
                t.IsDefault = v;
            }).Property("radiogroup", (t) => t.RadioGroup, (t, v) =>
            {
                t.RadioGroup = v;
            });
        }

        /// <summary>
        /// Registers HTMLMetaElement, exposing its four attributes as read-write properties.
        /// </summary>
        private static void R57(DomRegistry registry)
        {
            // The script name httpEquiv maps to HttpEquivalent, and the other three names match
            // their members directly.
            registry.Type<IHtmlMetaElement>("HTMLMetaElement").Inherits<IHtmlElement>().Property("name", (t) => t.Name, (t, v) =>
            {
                t.Name = v;
            }).Property("httpEquiv", (t) => t.HttpEquivalent, (t, v) =>
            {
                t.HttpEquivalent = v;
            }).Property("charset", (t) => t.Charset, (t, v) =>
            {
                t.Charset = v;
            }).Property("content", (t) => t.Content, (t, v) =>
            {
                t.Content = v;
            });
        }

    }
}
