/*
 * Contract for adding a signature to an HTTP request and for checking one. Both take the endpoint
 * URI, the HTTP method, the service, the API version, the headers, the query parameters, the body,
 * and the access and secret keys.
 */
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shared.vLatest.Interfaces
{
    public interface ISignatureService
    {
        void AddSignature(Uri endpointUri, string httpMethod, string service, string apiVersion, IDictionary<string, string> headers, IDictionary<string, string> queryParameters, string body, string accessKey, string secretKey);
        bool IsSignatureValid(Uri endpointUri, string httpMethod, string service, string apiVersion, IDictionary<string, string> headers, IDictionary<string, string> queryParameters, string body, string accessKey, string secretKey);
    }
}
