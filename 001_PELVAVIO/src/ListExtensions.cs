using System.Collections.Generic;

/// <summary>
/// Helpers on lists.
/// </summary>
public static class ListExtensions
{
    /// <summary>
    /// Puts the elements of the list in a random order, in place (Fisher-Yates, drawn with the engine's Random).
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T element = list[i];
            list[i] = list[j];
            list[j] = element;
        }
    }
}
