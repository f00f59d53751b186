namespace AngleSharp.Io.Dom
{
    using AngleSharp.Attributes;
    using System;
    using System.Linq;

    /// <summary>
    /// Specifies a small configuration of the picker.
    /// </summary>
    [DomName("FilePickerOptions")]
    public abstract class FilePickerOptions
    {
        #region Fields

        private const Int32 MaxIdLength = 32;
        private const Int32 MaxSuffixLength = 16;

        #endregion

        #region Properties

        /// <summary>
        /// The file types that the picker should show e.g., in the form of a dropdown or list. Only file entries that match the listed types are shown in the picker. However, the file types are only guidance, and the picker may offer an option not to filter by file type.
        /// </summary>
        [DomName("types")]
        public FilePickerAcceptType[] Types { get; set; }

        /// <summary>
        /// This Boolean, which must be set to value true to exclude the "All Files" options, ensures a safer user experience for use cases like editing documents, where Save As All Files doesn't make sense. This option is desirable when not supplying a suggestedName. A suggestion will also be derived from the MIME type of the blob, when supplied.
        /// </summary>
        [DomName("excludeAcceptAllOption")]
        public Boolean ExcludeAcceptAllOption { get; set; }


        /// <summary>
        /// An optional ID value that provides a hint for the user agent for allowing it to store and retrieve a folder handle corresponding to the ID. In cases where such a folder handle is available in local storage, the user agent can use the stored folder as the starting directory of the picker.
        /// </summary>
        [DomName("id")]
        public String Id { get; set; }

        /// <summary>
        /// An optional FileSystemHandle (or one of startInDirectory well-known values) object, which specifies to the user agent what the starting directory should be.
        /// </summary>
        [DomName("startIn")]
        public String StartIn { get; set; }

        #endregion

        internal void Validate()
        {
            // An id may be at most 32 characters long and use only ASCII letters, digits, '-' and
            // '_'. A null id is allowed, and so is an empty one.
            if (Id is not null && (Id.Length > MaxIdLength || !Id.All(IsIdCharacter)))
            {
                throw new ArgumentException($"The id '{Id}' is not valid.");
            }

            foreach (var type in Types ?? Array.Empty<FilePickerAcceptType>())
            {
                // A null entry in Types is rejected here instead of throwing a null reference.
                if (type?.Accept is null || type.Accept.Count == 0)
                {
                    throw new ArgumentException("An accept type has to list its files.");
                }

                foreach (var (mime, suffixes) in type.Accept)
                {
                    if (!IsMimeType(mime))
                    {
                        throw new ArgumentException($"The MIME type '{mime}' is not valid.");
                    }

                    foreach (var suffix in suffixes?.Values ?? Array.Empty<String>())
                    {
                        if (!IsSuffix(suffix))
                        {
                            throw new ArgumentException($"The file suffix '{suffix}' is not valid.");
                        }
                    }
                }
            }

            // If the "all files" option is excluded, at least one type has to be listed, or the
            // picker would offer nothing.
            if (ExcludeAcceptAllOption && (Types is null || Types.Length == 0))
            {
                throw new ArgumentException("A picker excluding all files has to accept some files.");
            }
        }

        private static Boolean IsIdCharacter(Char c) => (c >= 'a' && c <= 'z')
            || (c >= 'A' && c <= 'Z')
            || (c >= '0' && c <= '9')
            || c == '-'
            || c == '_';

        private static Boolean IsMimeType(String value)
        {
            // Exactly one slash, with text on both sides, and no parameters or whitespace. For
            // example "image/png" passes, and "image/" or "text/plain;charset=x" fail.
            var slash = value.IndexOf('/');
            return slash > 0 && slash < value.Length - 1 && value.IndexOf('/', slash + 1) < 0
                && value.IndexOf(';') < 0 && !value.Any(Char.IsWhiteSpace);
        }

        /// <summary>
        /// A suffix has 2 to 16 characters, starts with '.', doesn't end with '.', and uses only
        /// ASCII letters, digits, '+' and '.'. For example ".tar.gz" passes.
        /// </summary>
        private static Boolean IsSuffix(String value) => value is not null && value.Length > 1
            && value.Length <= MaxSuffixLength && value[0] == '.' && value[value.Length - 1] != '.'
            && value.All(c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')
                || (c >= '0' && c <= '9') || c == '+' || c == '.');
    }
}
