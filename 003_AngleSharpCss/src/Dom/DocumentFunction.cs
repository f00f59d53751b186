/*
 * Serves as the base for the functions of a document rule. It keeps a function name and its
 * argument, and leaves URL matching to each subclass. ToCss writes the name as a CSS function
 * whose argument is the data written as a CSS string.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using AngleSharp.Text;
    using System;
    using System.IO;

    abstract class DocumentFunction : IDocumentFunction
    {
        private readonly String _name;
        private readonly String _data;

        public abstract Boolean Matches(Url url);

        internal DocumentFunction(String name, String data)
        {
            _name = name;
            _data = data;
        }

        public String Name => _name;

        public String Data => _data;

        public void ToCss(TextWriter writer, IStyleFormatter formatter)
        {
            writer.Write(_name.CssFunction(_data.CssString()));
        }
    }
}
