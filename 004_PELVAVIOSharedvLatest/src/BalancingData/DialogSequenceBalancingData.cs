/*
 * Describes one dialog sequence as a protobuf contract: ids for a left and a right presenter with
 * their localization ids, a cutscene id and an ordered list of sequence element strings. Every
 * member is a plain stored property, and tags 1 to 7 fix the wire layout, so renumbering them
 * breaks reading of data written earlier.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using System.Collections.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class DialogSequenceBalancingData : IBalancingData
	{
		private string m_nameId;

		private string m_presenterLeftLocaId;

		private string m_presenterLeftId;

		private string m_presenterRightLocaId;

		private string m_presenterRightId;

		private string m_cutsceneId;

		/// <summary>
		/// Starts as an empty list rather than null for an instance built with new, so callers can
		/// add elements without a null check unless a setter later assigns null.
		/// </summary>
		private List<string> m_sequenceElements = new List<string>();

		[ProtoMember(1)]
		public string NameId
		{
			get
			{
				return m_nameId;
			}
			set
			{
				m_nameId = value;
			}
		}

		[ProtoMember(2)]
		public string PresenterLeftLocaId
		{
			get
			{
				return m_presenterLeftLocaId;
			}
			set
			{
				m_presenterLeftLocaId = value;
			}
		}

		[ProtoMember(3)]
		public string PresenterLeftId
		{
			get
			{
				return m_presenterLeftId;
			}
			set
			{
				m_presenterLeftId = value;
			}
		}

		[ProtoMember(4)]
		public string PresenterRightLocaId
		{
			get
			{
				return m_presenterRightLocaId;
			}
			set
			{
				m_presenterRightLocaId = value;
			}
		}

		[ProtoMember(5)]
		public string PresenterRightId
		{
			get
			{
				return m_presenterRightId;
			}
			set
			{
				m_presenterRightId = value;
			}
		}

		[ProtoMember(6)]
		public string CutsceneId
		{
			get
			{
				return m_cutsceneId;
			}
			set
			{
				m_cutsceneId = value;
			}
		}

		[ProtoMember(7)]
		public List<string> SequenceElements
		{
			get
			{
				return m_sequenceElements;
			}
			set
			{
				m_sequenceElements = value;
			}
		}
	}
}
