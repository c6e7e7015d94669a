/*
 * Sorts a screen size into one of three aspect ratio buckets whose borders lie halfway between
 * neighbouring standard ratios.
 */
using System.Collections.Generic;

public static class AspectRatio
{
    public static Dictionary<AspectRatioType, KeyValuePair<float, float>> m_aspectRanges;

    private static float Ratio4to3 { get { return 4.0f / 3.0f; } }
    private static float Ratio16to10 { get { return 16.0f / 10.0f; } }
    private static float Ratio16to9 { get { return 16.0f / 9.0f; } }

    static AspectRatio()
    {
        m_aspectRanges = new Dictionary<AspectRatioType, KeyValuePair<float, float>>();

        // Borders are midpoints: 4:3 ≈ 1.333 and 16:10 = 1.6 meet at ≈ 1.467; 16:10 and 16:9 ≈
        // 1.778 meet at ≈ 1.689; 16:9 runs up to 2.
        m_aspectRanges.Add(
            AspectRatioType.Ratio4to3,
            new KeyValuePair<float, float>(0.0f, Ratio4to3 + (Ratio16to10 - Ratio4to3) / 2));

        m_aspectRanges.Add(
            AspectRatioType.Ratio16to10,
            new KeyValuePair<float, float>(
                Ratio4to3 + (Ratio16to10 - Ratio4to3) / 2, 
                Ratio16to10 + (Ratio16to9 - Ratio16to10) / 2));

        m_aspectRanges.Add(
            AspectRatioType.Ratio16to9,
            new KeyValuePair<float, float>(
                Ratio16to10 + (Ratio16to9 - Ratio16to10) / 2,
                2));
    }

    public static AspectRatioType GetAspectRatio(int x, int y)
    {
        float aspectRatio = (float)x / (float)y;

        foreach (var range in m_aspectRanges)
        {
            // Both bounds are exclusive, so a ratio exactly on a border, zero width, at least 2,
            // or non-finite from y = 0 gives Unkown. For example, 1920x1080 gives 1.778, inside
            // 16:9, and portrait sizes below 1 land in 4:3.
            if (range.Value.Key < aspectRatio && range.Value.Value > aspectRatio)
            {
                return range.Key;
            }
        }

        return AspectRatioType.Unkown;
    }
}
