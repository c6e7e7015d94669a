using TMPro;
using UnityEngine;

/// <summary>
/// Shows the client version in a label. The version strings are shared: FullVersionString is the
/// store version as given, ShortVersionString its first three parts ("1.2.3" of "1.2.3.456");
/// m_ServerVersion is set from the login answer.
/// </summary>
public class VersionNumberDisplay : MonoBehaviour
{
    public static string m_ServerVersion;

    private static string s_fullVersionString;
    private static string s_shortVersionString;

    [SerializeField]
    private TextMeshProUGUI m_Label;

    public static string FullVersionString
    {
        get
        {
            if (s_fullVersionString == null)
            {
                ParseVersionNumber();
            }
            return s_fullVersionString;
        }
    }

    public static string ShortVersionString
    {
        get
        {
            if (s_shortVersionString == null)
            {
                ParseVersionNumber();
            }
            return s_shortVersionString;
        }
    }

    public static void ParseVersionNumber()
    {
        s_fullVersionString = DIContainer.StaticClientVersions.StoreVersion ?? string.Empty;

        string[] parts = s_fullVersionString.Split('.');
        s_shortVersionString = parts.Length > 3 ? string.Join(".", parts, 0, 3) : s_fullVersionString;
    }

    protected void Start()
    {
        if (m_Label != null)
        {
            m_Label.text = FullVersionString;
        }
    }
}
