/*
 * Keeps one cached instance of a protobuf-serialized settings type T. The instance is loaded
 * lazily from the persistent file, else from a Resources asset, else built as a new T.
 * AsyncPreload may start a server update. Fetch sends a version request, VersionCheckCallback
 * compares the integer reply with the cached Version and may request the binary file, and
 * NewVersionDownloaded swaps in the new instance and stores its bytes. Every path ends by invoking
 * the callback stored by AsyncPreload. The network callbacks are bound to the static instance, so
 * they read that object's Version and stored callback.
 */
using System;
using System.IO;
using System.Text;
using RalroRo.Helpers;
using UnityEngine;

public abstract class ProtoLoader<T> : IPreloadSingleton, IProtoLoader
    where T : ProtoLoader<T>, new()
{
    #region Settings
    /// <summary>
    /// Names come from the concrete type, e.g. ComponentSettings gives ComponentSettings_proto,
    /// ComponentSettings_proto.bytes and ComponentSettings_proto_version.txt; Resources.Load uses
    /// the name without an extension.
    /// </summary>
    public static string SERIALIZED_FILE = typeof(T).Name + "_proto";
    public static string SERIALIZED_FILENAME_WITHEXTENSION = SERIALIZED_FILE + ".bytes";
    public static string SERIALIZED_VERSION_FILENAME_WITHEXTENSION = SERIALIZED_FILE + "_version.txt";
    public static string SERIALIZED_ASSET_FILENAME = "Assets/Resources/" + SERIALIZED_FILENAME_WITHEXTENSION;
    public static string SERIALIZED_PERSISTENT_FILENAME = PathHelper.Documents + SERIALIZED_FILENAME_WITHEXTENSION;
    public static string SERIALIZED_PROJECT_FILENAME = Application.dataPath + "/Resources/" + SERIALIZED_FILENAME_WITHEXTENSION;
    public virtual bool InBuild
    {
        get { return true; }
    }

    public virtual bool ServerSide
    {
        get { return false; }
    }

    /// <summary>
    /// These four bytes are sent as the one-byte header of a request; ReadUTF8DataID goes with the
    /// version request and ReadBinaryDataID with the data download.
    /// </summary>
    public virtual byte ReadUTF8DataID
    {
        get
        {
            return 0x64;
        }
    }

    public virtual byte ReadBinaryDataID
    {
        get
        {
            return 0x65;
        }
    }

    public virtual byte WriteBinaryDataID
    {
        get
        {
            return 0x66;
        }
    }

    public virtual byte WriteUTF8DataID
    {
        get
        {
            return 0x67;
        }
    }
    public virtual int Version { get; set; }
    #endregion

    private static T instance;
    public bool Fetched{ get; set;}
    public static T Instance
    {
        get
        {
            // The persistent file is checked before Resources, so bytes saved by
            // NewVersionDownloaded replace the built-in asset once the cache is cleared or on the
            // next run.
            if (instance == null)
            {
                if (File.Exists(SERIALIZED_PERSISTENT_FILENAME))
                    instance = BasicSingleton<ProtobufSerializer>.Instance.DeserializeObject<T>(FileHelper.ReadAllBytes(SERIALIZED_PERSISTENT_FILENAME));
                else
                    LoadFromResources();
            }
            return instance;
        }
    }
    /// <summary>
    /// Clears the cache so the next Instance access reloads from disk or Resources.
    /// </summary>
    public static void RecacheInstance()
    {
        instance = null;
    }

    public static void LoadFromResources()
    {
        Debug.Log("Loaded from resources: " + SERIALIZED_FILE);
        var asset = Resources.Load<TextAsset>(SERIALIZED_FILE);
        // A missing asset yields a default T; the asset is unloaded because only the deserialized
        // object is kept.
        instance = asset == null ? new T() : BasicSingleton<ProtobufSerializer>.Instance.DeserializeObject<T>(asset.bytes);
        if (asset != null) Resources.UnloadAsset(asset);
    }

    public static void Set(ProtoLoader<T> o)
    {
        instance = (T) o;
    }

    /// <summary>
    /// Serializes the cached static instance, not necessarily the object this is called on.
    /// </summary>
    public void SavePersistentFile()
    {
        BasicSingleton<ProtobufSerializer>.Instance.Save(null, instance, SERIALIZED_PERSISTENT_FILENAME);
    }

    #region IPreloadSingleton Implementation

    public void Preload()
    {
    }

    private Action OnFetchFinishCallback;
    public void AsyncPreload(Action onfinish)
    {
        OnFetchFinishCallback = onfinish;
        // Because mustFetch is always true, the decision rests on a handler being set, ServerSide
        // and reachability.
        var mustFetch = true;
        if (NetworkHandler.Instance != null && mustFetch && instance.ServerSide && Application.internetReachability !=NetworkReachability.NotReachable)
        {
            Fetch();
        }
        else
        {
            // Offline, with no handler, or for a type that is not server side, completion is
            // reported at once.
            onfinish();
        }
    }

    /// <summary>
    /// Reports "Updating" only when a cached instance is server side; otherwise it reports
    /// "Loading".
    /// </summary>
    public string Name
    {
        get
        {
            if (instance != null)
            {
                if (instance.ServerSide)
                {
                    return "Updating";
                }
                return "Loading";
            }
            return "Loading";
        }
    }

    #endregion

    #region Networking

    private void VersionCheckCallback(NetworkResponse result)
    {
        Debug.Log("VersionCheckCallback: " + result.Success + " " + result.Data);
        int receivedVersion;
        // A failed, empty or non-integer reply leaves the data unchanged and only signals
        // completion.
        if (result.Success && !string.IsNullOrEmpty(result.Data) && int.TryParse(result.Data, out receivedVersion))
        {
            Debug.Log("Current Version: " + Version + " " + receivedVersion);
            // For example, cached Version 3 and a reply of "5" start a download, while a reply of
            // "3" or "2" finishes at once.
            if (instance.Version < receivedVersion)
            {
                NetworkHandler.Instance.Send(NewVersionDownloaded,new byte[]{ReadBinaryDataID},Encode(SERIALIZED_FILENAME_WITHEXTENSION));
            }
            else
            {
                if (OnFetchFinishCallback != null)
                {
                    OnFetchFinishCallback();
                }
            }
        }
        else
        {
            if (OnFetchFinishCallback != null)
            {
                OnFetchFinishCallback();
            }
        }
    }

    public void Fetch()
    {
        Debug.Log("Try fetching: " + Fetched);
        // A repeated Fetch on the same object skips the network and only reports completion.
        if (Fetched)
        {
            if (OnFetchFinishCallback != null)
                OnFetchFinishCallback();
            return;
        }

        // The flag is set before sending, so a call made while the request is pending will not
        // send again.
        Fetched = true;
        Debug.Log("Checking for update: " + SERIALIZED_FILE);
        NetworkHandler.Instance.Send(instance.VersionCheckCallback,new byte[]{instance.ReadUTF8DataID}, Encode(SERIALIZED_VERSION_FILENAME_WITHEXTENSION));
    }

    void NewVersionDownloaded(NetworkResponse result)
    {
        Debug.Log("NewVersionDownloaded");
        // A failed or empty download keeps the current instance, but the finish callback still
        // runs.
        if (result.Success && result.RawData != null && result.RawData.Length > 0)
        {
            Debug.Log("Replacing instance for: " + SERIALIZED_FILE + " Length: " + result.RawData.Length);
            instance = BasicSingleton<ProtobufSerializer>.Instance.DeserializeObject<T>(result.RawData);
            // The raw server bytes are written as they are, so the persistent file matches what
            // was downloaded.
            BasicSingleton<ProtobufSerializer>.Instance.Save(null, result.RawData, SERIALIZED_PERSISTENT_FILENAME);
        }

        if (OnFetchFinishCallback != null)
        {
            OnFetchFinishCallback();
        }
    }

    public void UploadToServerEditor()
    {
    }

    void OnUploadSuccessful(string log)
    {
        Debug.Log(log + " Upload Successfull");
    }

    #endregion

    #region Encoding

    static Encoding s_encoder;
    /// <summary>
    /// UTF-8 is used to encode file names in requests and is cached after the first use.
    /// </summary>
    static Encoding encoder { get { return s_encoder ?? (s_encoder = Encoding.UTF8); } }
    public static byte[] Encode(string s) { return encoder.GetBytes(s); }

    #endregion
}
public interface IProtoLoader
{
    bool ServerSide { get; }

}
