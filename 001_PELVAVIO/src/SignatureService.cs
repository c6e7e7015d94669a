using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.Interfaces;

/// <summary>
/// Signs a request with an HMAC-SHA256 keyed by the secret key, over a canonical text of the
/// request: method, endpoint authority, service, api version, the signed headers (names
/// lower-cased, sorted), the query parameters (sorted) and the SHA-256 of the body. The signature
/// and the names of the headers it covers travel as headers, so the receiving side, holding the
/// same secret, rebuilds the text from what it received and compares (IsSignatureValid).
/// </summary>
public class SignatureService : ISignatureService
{
    public const string SignatureHeader = "X-Signature";
    public const string SignedHeadersHeader = "X-Signature-Headers";
    public const string AccessKeyHeader = "X-Signature-AccessKey";

    private readonly ILogger m_logger;

    // A service is made per request, so a missing secret is reported once per run.
    private static bool s_missingSecretReported;

    public SignatureService(ILogger logger)
    {
        m_logger = logger;
    }

    /// <summary>
    /// Adds the access key, the list of signed headers and the signature to headers. The headers
    /// present at the time of the call are the ones signed, so none may change afterwards. Without
    /// a secret key nothing is added (reported once).
    /// </summary>
    public void AddSignature(Uri endpointUri, string httpMethod, string service, string apiVersion, IDictionary<string, string> headers, IDictionary<string, string> queryParameters, string body, string accessKey, string secretKey)
    {
        if (string.IsNullOrEmpty(secretKey))
        {
            if (m_logger != null && !s_missingSecretReported)
                m_logger.Warn(GetType(), "No signing secret set (" + Keys.SecretSetting + "); requests go unsigned");
            s_missingSecretReported = true;
            return;
        }

        headers.Remove(SignatureHeader);
        headers.Remove(SignedHeadersHeader);
        headers[AccessKeyHeader] = accessKey ?? string.Empty;

        List<string> signedHeaders = headers.Keys.Select(k => k.ToLowerInvariant()).Distinct().OrderBy(k => k, StringComparer.Ordinal).ToList();
        headers[SignedHeadersHeader] = string.Join(";", signedHeaders.ToArray());
        headers[SignatureHeader] = ComputeSignature(endpointUri, httpMethod, service, apiVersion, headers, signedHeaders, queryParameters, body, secretKey);
    }

    /// <summary>
    /// Rebuilds the signature over the headers named in the signed-headers header and compares it
    /// with the one received; false when any of them is missing, the access key differs or the
    /// signature does not match.
    /// </summary>
    public bool IsSignatureValid(Uri endpointUri, string httpMethod, string service, string apiVersion, IDictionary<string, string> headers, IDictionary<string, string> queryParameters, string body, string accessKey, string secretKey)
    {
        if (string.IsNullOrEmpty(secretKey) || headers == null)
            return false;

        string received = GetHeader(headers, SignatureHeader);
        string signedHeaderList = GetHeader(headers, SignedHeadersHeader);
        string receivedAccessKey = GetHeader(headers, AccessKeyHeader);
        if (received == null || signedHeaderList == null || receivedAccessKey == null)
            return false;
        if (accessKey != null && receivedAccessKey != accessKey)
            return false;

        List<string> signedHeaders = signedHeaderList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        if (!signedHeaders.Contains(AccessKeyHeader.ToLowerInvariant()))
            return false;
        foreach (string name in signedHeaders)
        {
            if (GetHeader(headers, name) == null)
                return false;
        }

        string expected = ComputeSignature(endpointUri, httpMethod, service, apiVersion, headers, signedHeaders, queryParameters, body, secretKey);
        return CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(expected), Encoding.ASCII.GetBytes(received));
    }

    private static string ComputeSignature(Uri endpointUri, string httpMethod, string service, string apiVersion, IDictionary<string, string> headers, List<string> signedHeaders, IDictionary<string, string> queryParameters, string body, string secretKey)
    {
        StringBuilder canonical = new StringBuilder();
        canonical.Append((httpMethod ?? string.Empty).ToUpperInvariant()).Append('\n');
        canonical.Append(endpointUri != null ? endpointUri.GetLeftPart(UriPartial.Authority).ToLowerInvariant() : string.Empty).Append('\n');
        canonical.Append(service ?? string.Empty).Append('\n');
        canonical.Append(apiVersion ?? string.Empty).Append('\n');
        foreach (string name in signedHeaders)
        {
            canonical.Append(name).Append(':').Append((GetHeader(headers, name) ?? string.Empty).Trim()).Append('\n');
        }
        if (queryParameters != null)
        {
            foreach (KeyValuePair<string, string> parameter in queryParameters.OrderBy(p => p.Key, StringComparer.Ordinal))
            {
                canonical.Append(Uri.EscapeDataString(parameter.Key)).Append('=').Append(Uri.EscapeDataString(parameter.Value ?? string.Empty)).Append('&');
            }
        }
        canonical.Append('\n');
        canonical.Append(Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(body ?? string.Empty))).ToLowerInvariant());

        using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secretKey)))
        {
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(canonical.ToString())));
        }
    }

    /// <summary>
    /// Header names are matched without regard to case, as HTTP does.
    /// </summary>
    private static string GetHeader(IDictionary<string, string> headers, string name)
    {
        foreach (KeyValuePair<string, string> header in headers)
        {
            if (string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase))
                return header.Value;
        }
        return null;
    }
}
