/*
 * Holds an ordered list of document functions and writes it out as a comma-separated list. Add,
 * Remove, Clear and AddRange change the list directly, so the list order is also the order in
 * which the functions are written.
 */
namespace AngleSharp.Css.Dom
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    sealed class DocumentFunctions : IDocumentFunctions
    {
        private readonly List<IDocumentFunction> _functions;

        public DocumentFunctions()
            : this(new List<IDocumentFunction>())
        {
        }

        /// <summary>
        /// The given list is stored by reference, so changes the caller makes to it later also show
        /// up here.
        /// </summary>
        public DocumentFunctions(List<IDocumentFunction> functions)
        {
            _functions = functions;
        }

        public IDocumentFunction this[Int32 index] => _functions[index];

        public Int32 Length => _functions.Count;

        public IEnumerator<IDocumentFunction> GetEnumerator() => _functions.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public void Add(IDocumentFunction function) => _functions.Add(function);

        public void Remove(IDocumentFunction function) => _functions.Remove(function);

        public void Clear() => _functions.Clear();

        public void AddRange(IEnumerable<IDocumentFunction> functions) => _functions.AddRange(functions);

        public void ToCss(TextWriter writer, IStyleFormatter formatter)
        {
            // An empty list writes nothing. Otherwise the first function is written on its own and
            // each later one follows ", ", giving for example a, b, c.
            if (_functions.Count > 0)
            {
                _functions[0].ToCss(writer, formatter);

                for (var i = 1; i < _functions.Count; i++)
                {
                    writer.Write(", ");
                    _functions[i].ToCss(writer, formatter);
                }
            }
        }
    }
}
