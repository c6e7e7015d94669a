using ProtoBuf;
using System.IO;
using PELVAVIO.Shared.DTO;
using System.Collections.Generic;


namespace PELVAVIO.Shared.vLatest.DTO.Flocker
{
    /// <summary>
    /// Request transfer object for the sell flocker request
	/// </summary>
	[ProtoContract]
	public class SellFlockerRequestDTO : TNTBaseRequest
	{
		/// <summary>
		/// Flocker unique id which player want to sell.
		/// </summary>
		[ProtoMember(1)]
		public int SoldFlockerId { get;  set;}

		/// <summary>
		 /// Selected flocker id to sell this one.
		/// </summary>
		[ProtoMember(2)]
		public List<int>SelectedFlockerIds { get; set;}


		/// <summary>
		/// Validates this instance.
		/// </summary>
		public override bool Validate ()
		{
			// Only the selected id list is checked; SoldFlockerId passes even at its default of 0.
			return m_MissingArgumentCheckFactory.Create ()
                .CheckListForNullOrEmpty(SelectedFlockerIds)
                .Perform();
		}
	}
}
