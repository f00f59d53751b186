/*
 * Matches a URL whose host name is the given domain or a subdomain of it.
 */
namespace AngleSharp.Css.Dom
{
    using AngleSharp.Css;
    using AngleSharp.Dom;
    using AngleSharp.Text;
    using System;

    sealed class DomainFunction : DocumentFunction
    {
        private readonly String _subdomain;

        public DomainFunction(String url)
            : base(FunctionNames.Domain, url)
        {
            _subdomain = "." + url;
        }

        public override Boolean Matches(Url url)
        {
            var name = url.HostName;
            return name.Isi(Data) || name.EndsWith(_subdomain, StringComparison.OrdinalIgnoreCase);
        }
    }
}
