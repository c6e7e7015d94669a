using ProtoBuf;
using System.IO;
using PELVAVIO.Shared.DTO;
using System.Collections.Generic;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
	/// <summary>
	/// Request transfer object for the set selected flocker team request
	/// </summary>
	[ProtoContract]
		public class SetSelectedFlockerTeamRequestDTO : TNTBaseRequest
	{

		/// <summary>
		/// Flocker list to set as selected flocker team
		/// </summary>
		[ProtoMember(1)]
		public List<int> FlockerList{ get; set; }


		/// <summary>
		/// Validates this instance
		/// </summary>
		public override bool Validate ()
		{
			// Fails when FlockerList is null or empty; the order and uniqueness of the ids are not
			// checked.
			return m_MissingArgumentCheckFactory.Create ()
				.CheckListForNullOrEmpty (FlockerList)
				.Perform ();
		}

	}
}
