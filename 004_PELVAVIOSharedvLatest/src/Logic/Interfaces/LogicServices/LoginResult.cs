/*
 * Holds the outcome of a login as a mutable set of values implementing ILoginResult: two flags,
 * chat connection settings, a server version string and a FetchPlayerSharedDataObject. Each
 * property only reads or writes its own private field, with no checks or derived values, so
 * whoever builds a result must fill in every value its readers need.
 */
namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;

    public class LoginResult : ILoginResult
    {
        #region Fields

        /// <summary>
        /// Until assigned, the fields keep their defaults: false for the flags, 0 for chatPort, and
        /// null for the strings and fetchPlayerSharedData.
        /// </summary>
        private bool success;
        private bool forceUpdate;
        private string chatUsername;
        private string chatPassword;
        private string chatHost;
        private int chatPort;
        private string chatConfHost;
        private string chatResource;
        private string chatDomain;
        private string globalChatRoomName;
        private string serverVersion;
        private FetchPlayerSharedDataObject fetchPlayerSharedData;

        #endregion

        #region Properties

        /// <summary>
        /// Success and ForceUpdate are independent; setting one changes neither the other flag nor
        /// any chat setting.
        /// </summary>
        public bool Success
        {
            get { return this.success; }
            set { this.success = value; }
        }

        public bool ForceUpdate
        {
            get { return this.forceUpdate; }
            set { this.forceUpdate = value; }
        }

        public string ChatUsername
        {
            get { return this.chatUsername; }
            set { this.chatUsername = value; }
        }

        /// <summary>
        /// Kept exactly as assigned; no encoding or transformation is applied on set or get.
        /// </summary>
        public string ChatPassword
        {
            get { return this.chatPassword; }
            set { this.chatPassword = value; }
        }

        public string ChatHost
        {
            get { return this.chatHost; }
            set { this.chatHost = value; }
        }

        /// <summary>
        /// Accepts any int as given; nothing limits it to a port range, so 0 or a negative value
        /// passes through unchanged.
        /// </summary>
        public int ChatPort
        {
            get { return this.chatPort; }
            set { this.chatPort = value; }
        }

        public string ChatConfHost
        {
            get { return this.chatConfHost; }
            set { this.chatConfHost = value; }
        }

        public string ChatResource
        {
            get { return this.chatResource; }
            set { this.chatResource = value; }
        }

        public string ChatDomain
        {
            get { return this.chatDomain; }
            set { this.chatDomain = value; }
        }

        public string GlobalChatRoomName
        {
            get { return this.globalChatRoomName; }
            set { this.globalChatRoomName = value; }
        }

        public string ServerVersion
        {
            get { return this.serverVersion; }
            set { this.serverVersion = value; }
        }

        /// <summary>
        /// Stays null unless assigned, so readers should handle a result that carries no player
        /// data.
        /// </summary>
        public FetchPlayerSharedDataObject FetchPlayerSharedData
        {
            get { return this.fetchPlayerSharedData; }
            set { this.fetchPlayerSharedData = value; }
        }

        #endregion

    }
}
