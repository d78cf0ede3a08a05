// Stand-in for iTween's path editor component: named node lists looked up with GetPath.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        foreach (GameObject go in Host.LiveObjects)
        {
            iTweenPath p = go.GetComponent<iTweenPath>();
            if (p != null && go.activeInHierarchy && string.Equals(p.pathName, requestedName, System.StringComparison.OrdinalIgnoreCase)) return p.nodes.ToArray();
        }
        Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
        return null;
    }
}
