// Stand-ins: this project holds no navigation, so forms are not submitted over the network; these
// members throw NotSupportedException.
namespace AngleSharp.Html.Dom;

using System;
using System.Threading.Tasks;

sealed partial class HtmlFormElement
{
    public Task SubmitAsync() => throw new NotSupportedException("No navigation is available to submit a form.");
    public void RequestSubmit(IHtmlElement? submitter = null) => throw new NotSupportedException("No navigation is available to submit a form.");
    public void RequestAutocomplete() => throw new NotSupportedException("No autofill is available.");
}
