// Stands in for the maker's library (Chimera): small helpers on engine vectors, tags and transforms.
using UnityEngine;

public static class UnityHelper
{
    public static Vector3 WithY(Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }

    public static Vector3 WithZ(Vector3 vector, float z)
    {
        return new Vector3(vector.x, vector.y, z);
    }

    /// <summary>Sets the tag of the object and of everything below it.</summary>
    public static void SetTagRecusively(GameObject gameObject, string tag)
    {
        gameObject.tag = tag;
        foreach (Transform child in gameObject.transform)
        {
            SetTagRecusively(child.gameObject, tag);
        }
    }

    /// <summary>The names from the root down to the transform, joined by '/' ("Root/Arm/Hand").</summary>
    public static string GetPath(Transform transform)
    {
        string path = transform.name;
        for (Transform parent = transform.parent; parent != null; parent = parent.parent)
        {
            path = parent.name + "/" + path;
        }
        return path;
    }
}
