using AngleSharp.Attributes;
using AngleSharp.Dom;
using AngleSharp.Html;
using AngleSharp.Html.Dom;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AngleSharp.Io.Dom
{
    /// <summary>
    /// Represents a mutable ordered collection of name-value pairs.
    /// </summary>
    [DomName("FormData")]
    public sealed class FormData
    {
        /// <summary>
        /// Kept as a list because names may repeat and insertion order must be preserved.
        /// </summary>
        private readonly List<KeyValuePair<String, String>> _entries = new List<KeyValuePair<String, String>>();

        /// <summary>
        /// Creates form data. When a form is supplied its named fields are added.
        /// </summary>
        /// <param name="form">An optional HTML form to read fields from.</param>
        [DomConstructor]
        public FormData(IHtmlFormElement? form = null)
        {
            if (form is not null)
            {
                foreach (IHtmlElement element in form.Elements)
                {
                    AddEntries(element);
                }
            }
        }

        /// <summary>
        /// Appends a value to the named pair.
        /// </summary>
        [DomName("append")]
        public void Append(String name, String value)
        {
            // Null values are stored as empty strings, so Get returns null only for a missing
            // name.
            _entries.Add(new KeyValuePair<String, String>(name, value ?? String.Empty));
        }

        /// <summary>
        /// Replaces all values for the named pair with one value.
        /// </summary>
        [DomName("set")]
        public void Set(String name, String value)
        {
            var index = _entries.FindIndex(entry => entry.Key == name);

            if (index < 0)
            {
                Append(name, value);
                return;
            }

            // The first entry keeps its position and later duplicates are removed. For example,
            // [a=1, b=2, a=3] with a=9 gives [a=9, b=2].
            _entries[index] = new KeyValuePair<String, String>(name, value ?? String.Empty);

            // Iterates backwards so RemoveAt does not shift entries that are still to be checked.
            for (var i = _entries.Count - 1; i > index; i--)
            {
                if (_entries[i].Key == name)
                {
                    _entries.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gets the first value for the named pair.
        /// </summary>
        [DomName("get")]
        public String? Get(String name)
        {
            return _entries.Where(entry => entry.Key == name).Select(entry => entry.Value).FirstOrDefault();
        }

        /// <summary>
        /// Gets all values for the named pair.
        /// </summary>
        [DomName("getAll")]
        public String[] GetAll(String name)
        {
            return _entries.Where(entry => entry.Key == name).Select(entry => entry.Value).ToArray();
        }

        /// <summary>
        /// Determines whether any value exists for the named pair.
        /// </summary>
        [DomName("has")]
        public Boolean Has(String name)
        {
            return _entries.Any(entry => entry.Key == name);
        }

        /// <summary>
        /// Removes all values for the named pair.
        /// </summary>
        [DomName("delete")]
        public void Delete(String name)
        {
            _entries.RemoveAll(entry => entry.Key == name);
        }

        /// <summary>
        /// Returns all name-value pairs in insertion order.
        /// </summary>
        [DomName("entries")]
        public String[][] Entries()
        {
            return _entries.Select(entry => new[] { entry.Key, entry.Value }).ToArray();
        }

        /// <summary>
        /// Returns all names in insertion order.
        /// </summary>
        [DomName("keys")]
        public String[] Keys()
        {
            return _entries.Select(entry => entry.Key).ToArray();
        }

        /// <summary>
        /// Returns all values in insertion order.
        /// </summary>
        [DomName("values")]
        public String[] Values()
        {
            return _entries.Select(entry => entry.Value).ToArray();
        }

        /// <summary>
        /// Calls the callback for each pair, allowing it to mutate the form data.
        /// </summary>
        /// <param name="callback">The value, name, and form data callback.</param>
        [DomName("forEach")]
        public void ForEach(Action<String, String, FormData> callback)
        {
            // Iterates a snapshot so the callback may append or delete; those changes are not
            // visited in this loop.
            foreach (KeyValuePair<String, String> entry in _entries.ToArray())
            {
                callback(entry.Value, entry.Key, this);
            }
        }

        /// <summary>
        /// Converts the data to AngleSharp's form data set.
        /// </summary>
        public FormDataSet ToDataSet()
        {
            var dataSet = new FormDataSet();

            foreach (KeyValuePair<String, String> entry in _entries)
            {
                dataSet.Append(entry.Key, entry.Value, "text");
            }

            return dataSet;
        }

        private void AddEntries(IElement element)
        {
            var name = element.GetAttribute(AttributeNames.Name);

            // Unnamed and disabled controls contribute nothing.
            if (String.IsNullOrEmpty(name) || element.HasAttribute(AttributeNames.Disabled))
            {
                return;
            }

            if (element is IHtmlInputElement input)
            {
                var type = input.Type?.ToLowerInvariant();

                // Button-like inputs and file inputs are never added.
                if (type is "submit" or "button" or "reset" or "image" or "file")
                {
                    return;
                }

                if ((type is "checkbox" or "radio") && !input.IsChecked)
                {
                    return;
                }

                // A checked checkbox or radio without a value attribute submits "on".
                Append(name, type is "checkbox" or "radio" && !((IElement)input).HasAttribute(AttributeNames.Value) ? "on" : input.Value);
            }
            else if (element is IHtmlSelectElement select)
            {
                // A multiple select yields one entry per selected, enabled option, all under the
                // same name.
                foreach (IHtmlOptionElement option in select.Options.Where(option => option.IsSelected && !option.IsDisabled))
                {
                    Append(name, option.Value);
                }
            }
            else if (element is IHtmlTextAreaElement textArea)
            {
                Append(name, textArea.Value);
            }
        }
    }
}
