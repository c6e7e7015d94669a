using ProtoBuf;
using PELVAVIO.Shared.DTO;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
	/// <summary>
	/// Lobby hello response.
	/// </summary>
	[ProtoContract]    
	public class HelloResponseDTO : TNTBaseRequest
	{
		[ProtoMember(1)]
		public string Greetings {
			get;set;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		public override string ToString ()
		{
			// A null Greetings prints as empty text.
			return string.Format ("{0}, Greetings: {1}",
				this.GetType(), 
				Greetings
			);
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		/// <returns></returns>
		public override bool Validate ()
		{
			// Accepts every instance, including one whose Greetings is null.
			return true;
		}
	}
}
