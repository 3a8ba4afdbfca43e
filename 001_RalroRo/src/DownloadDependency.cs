using System;
using UnityEngine;

/// <summary>
/// Met is false whenever no global InterfaceInstance has been assigned.
/// </summary>
[Serializable]
public class DownloadDependency
{

    /// <summary>
    /// One shared instance answers for every DownloadDependency object.
    /// </summary>
    public static IDownloadDependency InterfaceInstance = null;

    public bool Met()
    {
        var res = false;
        if (InterfaceInstance != null)
        {
            res = InterfaceInstance.Met();
        }

        return res;
    }
    public interface IDownloadDependency
    {
        bool Met();
    }
}
