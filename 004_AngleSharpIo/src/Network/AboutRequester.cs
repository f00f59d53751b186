namespace AngleSharp.Io.Network
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a requester that is specialized on handling about requests.
    /// </summary>
    public class AboutRequester : BaseRequester
    {
        #region Fields

        private readonly Dictionary<String, Func<Request, CancellationToken, Task<IResponse>>> _routes;

        #endregion

        #region ctor

        /// <summary>
        /// Creates a new instance of the AboutRequester class.
        /// </summary>
        public AboutRequester()
        {
            // Route names are matched case-insensitively.
            _routes = new Dictionary<String, Func<Request, CancellationToken, Task<IResponse>>>(StringComparer.InvariantCultureIgnoreCase);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a route for the given address.
        /// </summary>
        /// <param name="address">The address, e.g. "foo" if the URL is "about:foo".</param>
        /// <param name="route">The route (a request function).</param>
        public void SetRoute(String address, Func<Request, CancellationToken, Task<IResponse>> route)
        {
            // Replaces any existing route. Storing a null route leaves the address unhandled.
            _routes[address] = route;
        }

        /// <summary>
        /// Gets the route for the provided address.
        /// </summary>
        /// <param name="address">The address to lookup.</param>
        /// <returns>The function to create the performed response.</returns>
        public Func<Request, CancellationToken, Task<IResponse>> GetRoute(String address)
        {
            _routes.TryGetValue(address, out var route);
            return route;
        }

        #endregion

        #region Internal Logic

        /// <summary>
        /// The request for the provided arguments will be performed.
        /// </summary>
        /// <param name="request">The request to perform.</param>
        /// <param name="cancel">The token for cancelling the task.</param>
        /// <returns>The task that will eventually give the response.</returns>
        protected override Task<IResponse> PerformRequestAsync(Request request, CancellationToken cancel)
        {
            var address = GetAddress(request.Address.Data);
            var route = GetRoute(address);

            if (route != null)
                return route(request, cancel);

            // An unknown address yields a null response rather than an exception.
            return Task.FromResult<IResponse>(null);
        }

        /// <summary>
        /// Checks if the given protocol is supported by this requester.
        /// </summary>
        /// <param name="protocol">The name of the protocol.</param>
        /// <returns>True if the protocol is supported, otherwise false.</returns>
        public override Boolean SupportsProtocol(String protocol)
        {
            // Throws on a null protocol.
            return protocol.Equals("about", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Strips at most three leading slashes and any query. For example, "//foo?x=1" becomes
        /// "foo".
        /// </summary>
        private static String GetAddress(String data)
        {
            var start = 0;

            while (data.Length > start && data[start] == '/')
            {
                if (start++ >= 2)
                {
                    break;
                }
            }

            var index = data.IndexOf('?');

            if (index >= 0)
            {
                data = data.Remove(index);
            }

            return data.Remove(0, start);
        }

        #endregion
    }
}
