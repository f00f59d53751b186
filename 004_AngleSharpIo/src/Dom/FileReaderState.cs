/*
 * Ready states of a file reader, stored as unsigned 16-bit values 0, 1 and 2, in the order they
 * are declared.
 */
using AngleSharp.Attributes;

namespace AngleSharp.Io.Dom
{
    [DomName("FileReader")]
    public enum FileReaderState : ushort
    {
        [DomName("EMPTY")]
        Empty,
        [DomName("LOADING")]
        Loading,
        [DomName("DONE")]
        Done
    }
}
