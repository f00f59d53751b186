/*
 * Matches any URL whose full Href begins with the data text, compared ordinally without regard to
 * case.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using System;

    sealed class UrlPrefixFunction : DocumentFunction
    {
        public UrlPrefixFunction(String url)
            : base(FunctionNames.UrlPrefix, url)
        {
        }

        public override Boolean Matches(Url url) => url.Href.StartsWith(Data,
            StringComparison.OrdinalIgnoreCase);
    }
}
