using PELVAVIO.Shared.vLatest.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class GachaResponseSharedDataObject : SharedDataBaseObject
    {
        /// <summary>
        /// Both start null, so a response without them deserializes with null profile and result.
        /// </summary>
        private PlayerSharedDataObject m_updatedProfile;
        private FlockerSharedDataObject m_flocker;

		/// <summary>
		/// Tags 1 and 2 are the only serialized members. The base class adds none.
		/// </summary>
		[ProtoMember (1)]
        public PlayerSharedDataObject UpdatedProfile {
            get { return m_updatedProfile; }
            set { m_updatedProfile = value; }   
        }
        [ProtoMember (2)]
        public FlockerSharedDataObject GachaResult {
            get { return m_flocker; }
            set { m_flocker = value; }   
        }
		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <returns></returns>
		public override RESTResultEnum ServerLogicErrorToRestResult() {
			// We return no error here, because we are delivering a success/fail result *in* the response!
			return RESTResultEnum.Success;
		}
    }
}
