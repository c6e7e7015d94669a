/*
 * Returns the player's full shared data from a fetch request along with an error code and text,
 * and maps that code to a REST result: None gives Success, DeviceSynch gives SemanticError, and
 * any other value throws InvalidOperationException.
 */
using System;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests
{
	[ProtoContract]
	public class FetchPlayerSharedDataObject : SharedDataBaseObject
	{
		#region ProtoMember atributes

		[ProtoMember(1)]
		public PlayerSharedDataObject PlayerSharedDataObject { get; set; }

		[ProtoMember(2)]
		public FetchPlayerError Error { get; set; }

		[ProtoMember(3)]
		public string ErrorText { get; set; }

		#endregion		
		
		public override RESTResultEnum ServerLogicErrorToRestResult()
		{
			switch (Error)
			{
				case FetchPlayerError.None:						return RESTResultEnum.Success;
				case FetchPlayerError.DeviceSynch:				return RESTResultEnum.SemanticError;
				default: throw new InvalidOperationException("FinishAdventureError unknown value: " + Error);
			}
		}
	}
}
