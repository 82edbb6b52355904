using UnityEngine;

public static class ObjectUtils
{
    /// <summary>
    /// Searches every descendant, depth first, inactive ones included; null when none has that name.
    /// </summary>
    public static GameObject GetChildByName(GameObject parent, string name)
    {
        for (var i = 0; i < parent.transform.childCount; i++)
        {
            var tempChild = parent.transform.GetChild(i).gameObject;
            if (tempChild.name == name) return tempChild;
            var tempFound = GetChildByName(tempChild, name);
            if (tempFound) return tempFound;
        }

        return null;
    }

    public static T GetChildByName<T>(GameObject parent, string name) where T : Component
    {
        var tempChild = GetChildByName(parent, name);
        return tempChild ? tempChild.GetComponent<T>() : null;
    }
}
