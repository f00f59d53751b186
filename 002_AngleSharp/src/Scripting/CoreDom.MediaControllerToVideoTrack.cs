/*
 * Registers script-facing descriptions of the media controller, media error, rendering context,
 * text track, cue, time range and video track interfaces with a DomRegistry, one private static
 * method per interface. Each method starts from registry.Type<T>(name) and chains builder calls
 * that map a script name to a lambda over the .NET interface. Properties get a getter and, when
 * writable, a setter. Methods read their arguments by position, and events are given as add/remove
 * pairs. List types also get an indexer and a collection view driven by Length. The methods share
 * no state beyond the registry passed in.
 */
namespace AngleSharp.Scripting
{
    using AngleSharp.Dom;
    using AngleSharp.Media.Dom;
    using System;

    public static partial class CoreDom
    {
        /// <summary>
        /// Properties given only a getter (buffered, seekable, played, duration, paused,
        /// readyState, playbackState) have no setter lambda. The others also pass a setter that
        /// writes straight through to the controller. pause is the only method, and its empty
        /// DomSignature declares no arguments.
        /// </summary>
        private static void R133(DomRegistry registry)
        {
            registry.Type<IMediaController>("MediaController")
                .Property<ITimeRanges>("buffered", t => t.BufferedTime)
                .Property<ITimeRanges>("seekable", t => t.SeekableTime)
                .Property<ITimeRanges>("played", t => t.PlayedTime)
                .Property<Double>("duration", t => t.Duration)
                .Property<Double>("currentTime", t => t.CurrentTime, (t, v) => t.CurrentTime = v)
                .Property<Double>("defaultPlaybackRate", t => t.DefaultPlaybackRate, (t, v) => t.DefaultPlaybackRate = v)
                .Property<Double>("playbackRate", t => t.PlaybackRate, (t, v) => t.PlaybackRate = v)
                .Property<Double>("volume", t => t.Volume, (t, v) => t.Volume = v)
                .Property<Boolean>("muted", t => t.IsMuted, (t, v) => t.IsMuted = v)
                .Property<Boolean>("paused", t => t.IsPaused)
                .Property<MediaReadyState>("readyState", t => t.ReadyState)
                .Property<MediaControllerPlaybackState>("playbackState", t => t.PlaybackState)
                .Method("pause", (t, a) => t.Pause(), new DomSignature())
                .EventHandler("onemptied", (t, h) => t.Emptied += h, (t, h) => t.Emptied -= h)
                .EventHandler("onloadedmetadata", (t, h) => t.LoadedMetadata += h, (t, h) => t.LoadedMetadata -= h)
                .EventHandler("onloadeddata", (t, h) => t.LoadedData += h, (t, h) => t.LoadedData -= h)
                .EventHandler("oncanplay", (t, h) => t.CanPlay += h, (t, h) => t.CanPlay -= h)
                .EventHandler("oncanplaythrough", (t, h) => t.CanPlayThrough += h, (t, h) => t.CanPlayThrough -= h)
                .EventHandler("onended", (t, h) => t.Ended += h, (t, h) => t.Ended -= h)
                .EventHandler("onwaiting", (t, h) => t.Waiting += h, (t, h) => t.Waiting -= h)
                .EventHandler("ondurationchange", (t, h) => t.DurationChanged += h, (t, h) => t.DurationChanged -= h)
                .EventHandler("ontimeupdate", (t, h) => t.TimeUpdated += h, (t, h) => t.TimeUpdated -= h)
                .EventHandler("onpause", (t, h) => t.Paused += h, (t, h) => t.Paused -= h)
                .EventHandler("onplay", (t, h) => t.Played += h, (t, h) => t.Played -= h)
                .EventHandler("onplaying", (t, h) => t.Playing += h, (t, h) => t.Playing -= h)
                .EventHandler("onratechange", (t, h) => t.RateChanged += h, (t, h) => t.RateChanged -= h)
                .EventHandler("onvolumechange", (t, h) => t.VolumeChanged += h, (t, h) => t.VolumeChanged -= h);
        }

        private static void R134(DomRegistry registry)
        {
            // MediaError exposes only its code, with no setter.
            registry.Type<IMediaError>("MediaError")
                .Property<MediaErrorCode>("code", t => t.Code);
        }

        private static void R135(DomRegistry registry)
        {
            // RenderingContext is registered by name alone, with no properties, methods or
            // handlers added.
            registry.Type<IRenderingContext>("RenderingContext");
        }

        private static void R136(DomRegistry registry)
        {
            // TextTrack declares IEventTarget as its base. kind, label, language, cues and
            // activeCues are read-only here, and mode is the only writable property.
            registry.Type<ITextTrack>("TextTrack").Inherits<IEventTarget>()
                .Property<String>("kind", t => t.Kind)
                .Property<String>("label", t => t.Label)
                .Property<String>("language", t => t.Language)
                .Property<TextTrackMode>("mode", t => t.Mode, (t, v) => t.Mode = v)
                .Property<ITextTrackCueList>("cues", t => t.Cues)
                .Property<ITextTrackCueList>("activeCues", t => t.ActiveCues)
                .Method("addCue", (t, a) => t.Add(a.Get<ITextTrackCue>(0)), new DomSignature(1, false, typeof(ITextTrackCue)))
                .Method("removeCue", (t, a) => t.Remove(a.Get<ITextTrackCue>(0)), new DomSignature(1, false, typeof(ITextTrackCue)))
                .EventHandler("oncuechange", (t, h) => t.CueChanged += h, (t, h) => t.CueChanged -= h);
        }

        private static void R137(DomRegistry registry)
        {
            // Unlike the other types, onenter and onexit are plain DomEventHandler properties
            // rather than EventHandler add/remove pairs. Reading them returns the stored Entered
            // or Exited value, and writing replaces it outright instead of adding to it.
            registry.Type<ITextTrackCue>("TextTrackCue").Inherits<IEventTarget>()
                .Property<String>("id", t => t.Id, (t, v) => t.Id = v)
                .Property<ITextTrack>("track", t => t.Track)
                .Property<Double>("startTime", t => t.StartTime, (t, v) => t.StartTime = v)
                .Property<Double>("endTime", t => t.EndTime, (t, v) => t.EndTime = v)
                .Property<Boolean>("pauseOnExit", t => t.IsPausedOnExit, (t, v) => t.IsPausedOnExit = v)
                .Property<String>("vertical", t => t.Vertical, (t, v) => t.Vertical = v)
                .Property<Boolean>("snapToLines", t => t.IsSnappedToLines, (t, v) => t.IsSnappedToLines = v)
                .Property<Int32>("line", t => t.Line, (t, v) => t.Line = v)
                .Property<Int32>("position", t => t.Position, (t, v) => t.Position = v)
                .Property<Int32>("size", t => t.Size, (t, v) => t.Size = v)
                .Property<String>("align", t => t.Alignment, (t, v) => t.Alignment = v)
                .Property<String>("text", t => t.Text, (t, v) => t.Text = v)
                .Property<DomEventHandler>("onenter", t => t.Entered, (t, v) => t.Entered = v)
                .Property<DomEventHandler>("onexit", t => t.Exited, (t, v) => t.Exited = v)
                .Method("getCueAsHTML", (t, a) => t.AsHtml(), new DomSignature());
        }

        private static void R138(DomRegistry registry)
        {
            // getCueById converts argument 0 to a String before the lookup.
            registry.Type<ITextTrackCueList>("TextTrackCueList")
                .Property<Int32>("length", t => t.Length)
                .Method("getCueById", (t, a) => t.GetCueById(a.Get<String>(0)), new DomSignature(1, false, typeof(String)))
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]);
        }

        private static void R139(DomRegistry registry)
        {
            // TextTrackList is registered like TextTrackCueList but inherits IEventTarget and adds
            // the onaddtrack and onremovetrack handler pairs.
            registry.Type<ITextTrackList>("TextTrackList").Inherits<IEventTarget>()
                .Property<Int32>("length", t => t.Length)
                .EventHandler("onaddtrack", (t, h) => t.TrackAdded += h, (t, h) => t.TrackAdded -= h)
                .EventHandler("onremovetrack", (t, h) => t.TrackRemoved += h, (t, h) => t.TrackRemoved -= h)
                .Indexer((t, i) => t[i])
                .Collection(t => t.Length, (t, i) => t[i]);
        }

        private static void R140(DomRegistry registry)
        {
            // start and end each read argument 0 as an Int32 range index and return the matching
            // value from Start or End. length is read-only.
            registry.Type<ITimeRanges>("TimeRanges")
                .Property<Int32>("length", t => t.Length)
                .Method("start", (t, a) => t.Start(a.Get<Int32>(0)), new DomSignature(1, false, typeof(Int32)))
                .Method("end", (t, a) => t.End(a.Get<Int32>(0)), new DomSignature(1, false, typeof(Int32)));
        }

        private static void R141(DomRegistry registry)
        {
            // selected is the only writable member. id, kind, label and language are exposed
            // through getters alone.
            registry.Type<IVideoTrack>("VideoTrack")
                .Property<String>("id", t => t.Id)
                .Property<String>("kind", t => t.Kind)
                .Property<String>("label", t => t.Label)
                .Property<String>("language", t => t.Language)
                .Property<Boolean>("selected", t => t.IsSelected, (t, v) => t.IsSelected = v);
        }
    }
}
