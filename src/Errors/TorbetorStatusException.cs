using System;

using Torbetor;

namespace Fta.Errors
{
    /// <summary>
    /// Refusal of a job request, carrying the status code given back to the caller.
    /// </summary>
    public class TorbetorStatusException : Exception
    {
        public TorbetorStatusException(XStatusCode statusCode)
            : base(statusCode.ToString())
        {
            StatusCode = statusCode;
        }

        public XStatusCode StatusCode { get; }
    }
}
