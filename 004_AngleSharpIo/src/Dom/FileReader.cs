namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using AngleSharp.Browser;
    using AngleSharp.Dom;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Lets web applications asynchronously read the contents of files.
    /// </summary>
    [DomName("FileReader")]
    [DomExposed("Window")]
    [DomExposed("Worker")]
    public sealed class FileReader : EventTarget
    {
        #region Fields

        /// <summary>
        /// Bytes are read in chunks of this size. Progress events are sent at most once per
        /// interval, plus once at the end.
        /// </summary>
        const Int32 BufferSize = 16384;
        static readonly TimeSpan ProgressInterval = TimeSpan.FromMilliseconds(50);
        internal static readonly String LoadStartEvent = "loadstart";
        internal static readonly String ProgressEvent = "progress";
        internal static readonly String LoadEvent = "load";
        internal static readonly String AbortEvent = "abort";
        internal static readonly String ErrorEvent = "error";
        internal static readonly String LoadEndEvent = "loadend";

        readonly IWindow _window;

        FileReaderState _readyState;
        Object _result;
        IDomException _error;
        /// <summary>
        /// Incremented on every new read and on every abort. A running read checks it to notice
        /// that it was replaced and must drop its results.
        /// </summary>
        Int32 _generation;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new file reader for the given window.
        /// </summary>
        /// <param name="window">The parent window.</param>
        [DomConstructor]
        public FileReader(IWindow window)
        {
            _window = window;
            _readyState = FileReaderState.Empty;
        }

        #endregion

        #region Events

        /// <summary>
        /// Fired when the read starts.
        /// </summary>
        [DomName("onloadstart")]
        public event DomEventHandler Started
        {
            add => AddEventListener(LoadStartEvent, value);
            remove => RemoveEventListener(LoadStartEvent, value);
        }

        /// <summary>
        /// Fired while the content is being read.
        /// </summary>
        [DomName("onprogress")]
        public event DomEventHandler Progressed
        {
            add => AddEventListener(ProgressEvent, value);
            remove => RemoveEventListener(ProgressEvent, value);
        }

        /// <summary>
        /// Fired when the read was successful.
        /// </summary>
        [DomName("onload")]
        public event DomEventHandler Loaded
        {
            add => AddEventListener(LoadEvent, value);
            remove => RemoveEventListener(LoadEvent, value);
        }

        /// <summary>
        /// Fired when the read was aborted.
        /// </summary>
        [DomName("onabort")]
        public event DomEventHandler Aborted
        {
            add => AddEventListener(AbortEvent, value);
            remove => RemoveEventListener(AbortEvent, value);
        }

        /// <summary>
        /// Fired when the read failed.
        /// </summary>
        [DomName("onerror")]
        public event DomEventHandler Failed
        {
            add => AddEventListener(ErrorEvent, value);
            remove => RemoveEventListener(ErrorEvent, value);
        }

        /// <summary>
        /// Fired when the read has ended.
        /// </summary>
        [DomName("onloadend")]
        public event DomEventHandler Ended
        {
            add => AddEventListener(LoadEndEvent, value);
            remove => RemoveEventListener(LoadEndEvent, value);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the state of this reader.
        /// </summary>
        [DomName("readyState")]
        public FileReaderState ReadyState => _readyState;

        /// <summary>
        /// Gets the result of the read, when complete.
        /// </summary>
        [DomName("result")]
        public Object Result => _result;

        /// <summary>
        /// Gets the error, when a read failed.
        /// </summary>
        [DomName("error")]
        public IDomException Error => _error;

        #endregion

        #region Methods

        /// <summary>
        /// Reads a blob as text.
        /// </summary>
        /// <param name="blob">The blob to be read.</param>
        /// <param name="encoding">The optional encoding label.</param>
        [DomName("readAsText")]
        public void ReadAsText(IBlob blob, String encoding = null)
        {
            // An encoding label that is empty or not supported falls back to the blob type's
            // charset, then to UTF-8.
            Read(blob, bytes => DecodeText(bytes, encoding, blob.Type));
        }

        /// <summary>
        /// Reads a blob as a data URL.
        /// </summary>
        /// <param name="blob">The blob to be read.</param>
        [DomName("readAsDataURL")]
        public void ReadAsDataUrl(IBlob blob)
        {
            Read(blob, bytes =>
            {
                // A blob with no type is given a generic binary type, so the data URL always has a
                // MIME part.
                var mimeType = String.IsNullOrEmpty(blob.Type) ? "application/octet-stream" : blob.Type;
                return $"data:{mimeType};base64,{Convert.ToBase64String(bytes)}";
            });
        }

        /// <summary>
        /// Reads a blob as a byte array.
        /// </summary>
        /// <param name="blob">The blob to be read.</param>
        [DomName("readAsArrayBuffer")]
        public void ReadAsArrayBuffer(IBlob blob)
        {
            Read(blob, bytes => bytes);
        }

        /// <summary>
        /// Reads a blob as a binary string.
        /// </summary>
        /// <param name="blob">The blob to be read.</param>
        [DomName("readAsBinaryString")]
        public void ReadAsBinaryString(IBlob blob)
        {
            Read(blob, bytes =>
            {
                // Each byte becomes one character with code 0 to 255, so the string has exactly as
                // many characters as there are bytes.
                var characters = new Char[bytes.Length];
                for (var i = 0; i < bytes.Length; i++)
                    characters[i] = (Char)bytes[i];
                return new String(characters);
            });
        }

        /// <summary>
        /// Aborts the current read.
        /// </summary>
        [DomName("abort")]
        public void Abort()
        {
            // Abort clears the result and does nothing else unless a read is in progress. Its abort
            // and loadend events are sent even though the generation has already moved on.
            _result = null;
            if (_readyState == FileReaderState.Loading)
            {
                _generation++;
                _readyState = FileReaderState.Done;
                Fire(AbortEvent, 0, 0);
                Fire(LoadEndEvent, 0, 0);
            }
        }

        void Read(IBlob blob, Func<Byte[], Object> convert)
        {
            if (blob is null)
            {
                throw new ArgumentNullException(nameof(blob));
            }

            // Only one read at a time is allowed. After done or abort, a new read may start.
            if (_readyState == FileReaderState.Loading)
            {
                throw new DomException(DomError.InvalidState);
            }

            _readyState = FileReaderState.Loading;
            _result = null;
            _error = null;
            // The read runs in the background. The generation value captured here ties every later
            // event and result to this particular read.
            var generation = ++_generation;
            Task.Run(() => ReadBlob(blob, convert, generation));
        }

        async Task ReadBlob(IBlob blob, Func<Byte[], Object> convert, Int32 generation)
        {
            var total = 0L;
            var loaded = 0L;

            try
            {
                // These are read inside the try, so a failing blob reports through the error event
                // and not to the caller.
                total = blob.Length;
                Fire(LoadStartEvent, loaded, total, generation);

                if (blob.IsClosed)
                {
                    throw new DomException(DomError.InvalidState);
                }

                // A missing body reads as empty. A seekable body is rewound, so a blob that was
                // read before is read from its start.
                var body = blob.Body ?? Stream.Null;
                if (body.CanSeek)
                {
                    body.Seek(0L, SeekOrigin.Begin);
                }

                var buffer = new Byte[BufferSize];
                var lastProgress = DateTime.UtcNow;
                Int32 read;
                using var content = new MemoryStream();

                // The loop also ends once the generation changes, so an aborted read stops after
                // at most one more chunk.
                while ((read = await body.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0
                    && generation == _generation)
                {
                    content.Write(buffer, 0, read);
                    loaded += read;
                    var now = DateTime.UtcNow;

                    if (now - lastProgress >= ProgressInterval)
                    {
                        lastProgress = now;
                        Fire(ProgressEvent, loaded, total, generation);
                    }
                }

                if (generation != _generation)
                {
                    return;
                }

                var result = convert(content.ToArray());
                // The generation is checked again after conversion, because an abort can happen
                // while conversion is running.
                if (generation == _generation)
                {
                    Fire(ProgressEvent, loaded, total, generation);
                    // The result and state are set inside the queued dispatch, so listeners see
                    // them exactly when the load event fires, not earlier.
                    Fire(LoadEvent, loaded, total, generation, () =>
                    {
                        _result = result;
                        _readyState = FileReaderState.Done;
                    });
                    Fire(LoadEndEvent, loaded, total, generation);
                }
            }
            catch (Exception error)
            {
                if (generation == _generation)
                {
                    Fire(ErrorEvent, loaded, total, generation, () =>
                    {
                        // Errors that aren't DOM exceptions are wrapped using their message.
                        _error = error as IDomException ?? new DomException(error.Message);
                        _result = null;
                        _readyState = FileReaderState.Done;
                    });
                    Fire(LoadEndEvent, loaded, total, generation);
                }
            }
        }

        static String DecodeText(Byte[] bytes, String label, String blobType)
        {
            var encoding = EncodingSupport.Utf8;

            if (!String.IsNullOrEmpty(label) && EncodingSupport.IsSupported(label))
            {
                encoding = EncodingSupport.Resolve(label);
            }
            else if (!String.IsNullOrEmpty(blobType))
            {
                var mime = new MimeType(blobType);
                var charset = mime.GetParameter("charset");

                if (!String.IsNullOrEmpty(charset) && EncodingSupport.IsSupported(charset))
                {
                    encoding = EncodingSupport.Resolve(charset);
                }
            }

            // When the bytes start with a byte order mark, that mark decides the encoding instead
            // of the chosen one.
            using var reader = new StreamReader(new MemoryStream(bytes), encoding, true);
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Without a generation, the current one is used, so the event is tied to whatever read is
        /// active at the time of the call.
        /// </summary>
        void Fire(String eventName, Int64 loaded, Int64 total, Int32? generation = null, Action settle = null)
        {
            var expected = generation ?? _generation;
            var loop = _window?.Document?.Context?.GetService<IEventLoop>();

            Action dispatch = () =>
            {
                // The state is only changed if no newer read or abort has happened between
                // queueing and dispatch.
                if (expected == _generation)
                {
                    settle?.Invoke();
                }

                // Stale progress, load and error events are dropped. Abort is always delivered, and
                // loadend only while the reader is not loading.
                if (eventName == LoadEndEvent ? _readyState != FileReaderState.Loading : expected == _generation || eventName == AbortEvent)
                {
                    Dispatch(new ProgressEvent(eventName, false, false, total > 0, loaded, total));
                }
            };

            if (loop is not null)
            {
                // Without an event loop, the event is dispatched at once on the calling thread.
                loop.Enqueue(dispatch);
            }
            else
            {
                dispatch();
            }
        }

        #endregion
    }
}
