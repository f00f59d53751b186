using AngleSharp.Attributes;


namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Describes the types of the WebWorker constructor.
    /// </summary>
    [DomName("WorkerType")]
    [DomLiterals]
    public enum WorkerType
    {
        /// <summary>
        /// The worker is a classic worker, which loads and executes the script
        /// using classic fetch and run the classic script steps.
        /// </summary>
        [DomName("classic")]
        Classic,

        /// <summary>
        /// The worker will be a module worker and load and execute the script
        /// using the fetch a module worker script graph algorithms.
        /// </summary>
        [DomName("module")]
        Module,
    }
}
