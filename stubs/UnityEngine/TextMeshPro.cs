// Stands in for the game engine's text package (TMPro): a text component that keeps its text; nothing is
// laid out, so a line is what the text's line breaks make.
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257,
		Top = 258,
		TopRight = 260,
		Left = 513,
		Center = 514,
		Right = 516,
		BottomLeft = 1025,
		Bottom = 1026,
		BottomRight = 1028
	}

	public class TMP_TextInfo
	{
		public int lineCount;
	}

	public class TextMeshProUGUI : MaskableGraphic
	{
		[UnityEngine.SerializeField] private string m_text = "";
		private readonly TMP_TextInfo m_textInfo = new TMP_TextInfo();

		public string text { get { return m_text; } set { m_text = value ?? ""; } }
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public float fontSize { get; set; } = 36f;

		public void SetText(string text) { this.text = text; }

		public TMP_TextInfo textInfo
		{
			get
			{
				ForceMeshUpdate();
				return m_textInfo;
			}
		}

		public void ForceMeshUpdate()
		{
			m_textInfo.lineCount = m_text.Length == 0 ? 0 : m_text.Split('\n').Length;
		}
	}
}
