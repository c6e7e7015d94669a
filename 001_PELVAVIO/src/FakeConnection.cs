/*
 * Holds fake network errors set in the Unity inspector and chooses the one that applies to a
 * server request. An unresolved, non-Success general error takes precedence over the
 * per-request-type list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

[System.Serializable]
public class NetworkConnectionFakedError
{
    public bool m_resolved = false;
    public ServerRequestType m_ServerRequestType = ServerRequestType.ExecuteManagedFrequentUpdate;
    public SharedDataBaseObject.NetworkError m_ServerError = SharedDataBaseObject.NetworkError.Critical;
    public float m_TimeTillFail = 5.0f;
}

public class NetworkConnectionFaker : MonoBehaviour
{
    [SerializeField]
    private NetworkConnectionFakedError m_generalConnectionFakedError;

    [SerializeField]
    private List<NetworkConnectionFakedError> m_networkConnectionFakedErrors = new List<NetworkConnectionFakedError>();


    public NetworkConnectionFakedError GetNetworkConnectionFakedError(ServerRequestType serverRequestType)
    {
        // Setting m_resolved to true or the error to Success turns an entry off while keeping it
        // configured.
        if (this.m_generalConnectionFakedError.m_resolved == false
           && this.m_generalConnectionFakedError.m_ServerError != SharedDataBaseObject.NetworkError.Success)
            return this.m_generalConnectionFakedError;

        // Returns null when no entry matches; among several matches for one request type, the
        // earliest in the list wins.
        return m_networkConnectionFakedErrors.FirstOrDefault( error => 
                                                                error.m_ServerRequestType == serverRequestType 
                                                             && error.m_ServerError != SharedDataBaseObject.NetworkError.Success 
                                                             && error.m_resolved == false);
    }
}
