namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;
    using System.Text.RegularExpressions;

    sealed class RegexpFunction : DocumentFunction
    {
        private readonly Regex _regex;

        public RegexpFunction(String url)
            : base(FunctionNames.Regexp, url)
        {
            // The pattern is compiled here, so an invalid one throws at construction. It is anchored
            // to match the whole Href only.
            _regex = new Regex("^(?:" + url + ")$", RegexOptions.ECMAScript | RegexOptions.CultureInvariant);
        }

        public override Boolean Matches(Url url) => _regex.IsMatch(url.Href);
    }
}
