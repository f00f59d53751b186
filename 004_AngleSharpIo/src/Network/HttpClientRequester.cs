namespace AngleSharp.Io.Network
{
    using AngleSharp.Dom;
    using AngleSharp.Io.Reporting;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Sends http and https requests with an HttpClient; the bottom of a chain of requesters.
    /// </summary>
    public class HttpClientRequester : BaseRequester
    {
        private readonly HttpClient _client;

        /// <summary>
        /// Creates a requester with a new HttpClient.
        /// </summary>
        public HttpClientRequester()
            : this(new HttpClient())
        {
        }

        /// <summary>
        /// Creates a requester over the given client.
        /// </summary>
        /// <param name="client">The client that sends the requests.</param>
        public HttpClientRequester(HttpClient client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));
        }

        /// <inheritdoc />
        public override Boolean SupportsProtocol(String protocol) =>
            protocol.Equals(ProtocolNames.Http, StringComparison.OrdinalIgnoreCase) ||
            protocol.Equals(ProtocolNames.Https, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Sends the request. A failed fetch gives a response of status 0 that carries its error
        /// for the reporting; a cancellation throws.
        /// </summary>
        protected override async Task<IResponse> PerformRequestAsync(Request request, CancellationToken cancel)
        {
            using var message = new HttpRequestMessage(new System.Net.Http.HttpMethod(request.Method.ToString().ToUpperInvariant()), request.Address.Href);

            if (request.Content != null)
            {
                message.Content = new StreamContent(request.Content);
            }

            foreach (var header in request.Headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            try
            {
                var response = await _client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cancel).ConfigureAwait(false);
                var headers = new Dictionary<String, String>(StringComparer.OrdinalIgnoreCase);

                foreach (var header in response.Headers.Concat(response.Content.Headers))
                {
                    headers[header.Key] = String.Join(", ", header.Value);
                }

                return new DefaultResponse
                {
                    Address = response.RequestMessage?.RequestUri is Uri target ? new Url(target.AbsoluteUri) : request.Address,
                    StatusCode = response.StatusCode,
                    Headers = headers,
                    Content = await response.Content.ReadAsStreamAsync(cancel).ConfigureAwait(false),
                };
            }
            catch (HttpRequestException error)
            {
                var failed = new DefaultResponse { Address = request.Address, StatusCode = 0, Content = Stream.Null };
                NetworkFailures.Attach(failed, error);
                return failed;
            }
        }
    }
}
