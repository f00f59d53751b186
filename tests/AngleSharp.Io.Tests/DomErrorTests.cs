namespace AngleSharp.Io.Tests;

using AngleSharp.Dom;
using AngleSharp.Io.Dom;
using Xunit;

public class DomErrorTests
{
    [Fact]
    public void AnAbortFiresTheAbortEventWithAnAbortErrorAsReason()
    {
        var controller = new AbortController();
        var fired = 0;
        controller.Signal.Aborted += (_, ev) => fired += ev.IsTrusted ? 1 : 0;

        controller.Abort();

        var error = Assert.IsType<DomException>(controller.Signal.Reason);
        Assert.Equal((1, "AbortError", DomError.Abort), (fired, error.Name, error.Code));
        Assert.Equal(("DataError", (DomError)0), (new DomException("DataError").Name, new DomException("DataError").Code));
        Assert.Equal(DomError.Timeout, new DomException("TimeoutError").Code);
    }
}
