/*
 * Delegates for sending one mailbox message to a list of receiver ids, with the result handed to
 * the callback as a SocialChangeError and a text.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;

namespace PELVAVIO.Shared.vLatest.Generic
{
    public delegate void SendMessageCallback(SocialChangeError error, string errorText);
    public delegate void SendMessageCallbackRequest(List<string> receiverList, MailboxMessageSharedDataObject message, SendMessageCallback sendMessageCallback);
}
