/*
 * Matches a URL equal to the one given as data, which is parsed once at construction. If that
 * parse gives an invalid URL, no URL ever matches.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;

    sealed class UrlFunction : DocumentFunction
    {
        private readonly Url _expected;

        public UrlFunction(String url)
            : base(FunctionNames.Url, url)
        {
            _expected = Url.Create(Data);
        }

        public override Boolean Matches(Url actual) =>
            !_expected.IsInvalid && _expected.Equals(actual);
    }
}
