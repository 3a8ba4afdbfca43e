using System;
using System.IO;
using RalroRo.Helpers;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Base for a per-type config loader. T names itself, so every file name below is derived from
/// typeof(T).Name and each subclass gets its own statics.
/// </summary>
public abstract class ProtoLoaderBase<T> : IPreloadSingleton where T : ProtoLoaderBase<T>, new()
{
    public static new ISerializer s_Serializer;

    private static T instance;

    private Action OnFetchFinishCallback;

    /// <summary>
    /// Example: a subclass named ShopConfig reads and writes "ShopConfig_proto.bytes" and asks for
    /// "ShopConfig_proto_version.txt".
    /// </summary>
    public static string SERIALIZED_FILE = typeof(T).Name + "_proto";
    public static string SERIALIZED_FILENAME_WITHEXTENSION = SERIALIZED_FILE + ".bytes";
    public static string SERIALIZED_VERSION_FILENAME_WITHEXTENSION = SERIALIZED_FILE + "_version.txt";

    public static string SERIALIZED_ASSET_FILENAME = "Assets/Resources/" + SERIALIZED_FILENAME_WITHEXTENSION;
    public static string SERIALIZED_PROJECT_FILENAME = Application.dataPath + "/Resources/" + SERIALIZED_FILENAME_WITHEXTENSION;
    public static string SERIALIZED_PERSISTENT_FILENAME = PathHelper.Documents + SERIALIZED_FILENAME_WITHEXTENSION;

    public virtual bool ServerSide { get { return false; } }
    /// <summary>
    /// These one-byte ids are sent as the first frame of each request. Subclasses can override
    /// them.
    /// </summary>
    public virtual byte ReadUTF8DataID { get { return 100; } }
    public virtual byte ReadBinaryDataID { get { return 101; } }
    public virtual byte WriteBinaryDataID { get { return 102; } }
    public virtual byte WriteUTF8DataID { get { return 103; } }

    public static new ISerializer Serializer
    {
        get
        {
            // The serializer is chosen once per T. V2 is tried first. If neither serializer
            // accepts T, the field stays null and the choice is retried on the next access.
            if (s_Serializer == null)
            {
                if (BasicSingleton<ProtobufSerializerV2>.Instance.IsSerializable(typeof(T)))
                {
                    s_Serializer = BasicSingleton<ProtobufSerializerV2>.Instance;
                }
                else if (BasicSingleton<ProtobufSerializerV3>.Instance.IsSerializable(typeof(T)))
                {
                    s_Serializer = BasicSingleton<ProtobufSerializerV3>.Instance;
                }

                Debug.Log("Setting serializer " + s_Serializer + " for type: " + typeof(T));
            }
            return s_Serializer;
        }
    }

    public virtual int Version { get; set; }

    public bool Fetched { get; set; }

    public static T Instance
    {
        get
        {
            // A saved copy in the documents folder wins over the bundled resource. An empty or
            // corrupt saved file is not caught here, so it throws on first access.
            if (instance == null)
            {
                if (File.Exists(SERIALIZED_PERSISTENT_FILENAME))
                {
                    instance = Serializer.DeserializeObject<T>(FileHelper.ReadAllBytes(SERIALIZED_PERSISTENT_FILENAME));
                }
                else
                {
                    LoadFromResources();
                }
            }
            return instance;
        }
    }

    public static void RecacheInstance()
    {
        instance = null;
    }

    public static void LoadFromResources()
    {
        Debug.Log("Loaded from resources: " + SERIALIZED_FILE);
        var textAsset = Resources.Load<TextAsset>(SERIALIZED_FILE);
        // If no bundled asset exists, a default T is used, so Instance is never null after this
        // call.
        instance = textAsset == null ? new T() : Serializer.DeserializeObject<T>(textAsset.bytes);
        if (textAsset != null)
        {
            Resources.UnloadAsset(textAsset);
        }
    }

    public static void Set(ProtoLoaderBase<T> o)
    {
        instance = (T)o;
    }

    public static void LoadFromServer()
    {
        // Reads the static instance directly, so Instance or Set must have run first or this
        // throws.
        WebSocketProxy.Send(instance.VersionCheckCallback, new byte[] { instance.ReadUTF8DataID }, WebSocketProxy.Encode(SERIALIZED_VERSION_FILENAME_WITHEXTENSION));
    }

    public void SaveResourceFile()
    {
    }

    public void SavePersistentFile()
    {
        // Writes the current object under the persistent name, so on the next start Instance loads
        // it instead of the resource.
        Serializer.Save(null, this, SERIALIZED_PERSISTENT_FILENAME);
    }

    public void Preload()
    {
    }

    public void AsyncPreload(Action onfinish)
    {
        // The callback is stored before Fetch, because Fetch may answer asynchronously through the
        // socket callbacks.
        OnFetchFinishCallback = onfinish;
        Fetch();
    }

    public string Name { get { return "Updating"; } }

    private void VersionCheckCallback(WSCallback obj)
    {
        Debug.Log("VersionCheckCallback");
        // On new version. A reply that is not a number is treated like a missing one.
        int version;
        if (obj.code == WSResponseCodeEnum.Multipart && obj.args.Count > 0 && int.TryParse(obj.args[0].Data, out version))
        {
            Debug.Log("Current Version: " + this.Version + " " + version);
            // Only a strictly newer server version triggers a download. An equal or lower version,
            // or a missing reply, just finishes.
            if (instance.Version < version)
            {
                WebSocketProxy.Send(NewVersionDownloaded, new byte[] { ReadBinaryDataID }, WebSocketProxy.Encode(SERIALIZED_FILENAME_WITHEXTENSION));
            }
            else
            {
                if (OnFetchFinishCallback != null)
                    OnFetchFinishCallback.Invoke();
            }
        }
        else
        {
            if (OnFetchFinishCallback != null)
                OnFetchFinishCallback.Invoke();
        }
    }

    public void Fetch()
    {
        // Fetch runs only once per loader. Later calls report completion right away.
        if (Fetched)
        {
            if (OnFetchFinishCallback != null)
                OnFetchFinishCallback.Invoke();
            return;
        }

        Fetched = true;

        var result = true;
        // Without server side or network, the local or bundled data is kept and loading finishes.
        if (result && instance.ServerSide && Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("Checking for update: " + SERIALIZED_FILE);
            WebSocketProxy.Send(instance.VersionCheckCallback, new byte[] { instance.ReadUTF8DataID }, WebSocketProxy.Encode(SERIALIZED_VERSION_FILENAME_WITHEXTENSION));
        }
        else
        {
            if (OnFetchFinishCallback != null)
                OnFetchFinishCallback.Invoke();
        }
    }

    private void NewVersionDownloaded(WSCallback obj)
    {
        Debug.Log("NewVersionDownloaded");
        if (obj.code == WSResponseCodeEnum.Multipart && obj.args.Count > 0)
        {
            Debug.Log("Replacing instance for: " + SERIALIZED_FILE + " Length: " + obj.args[0].RawData.Length);
            // The raw bytes are deserialized before being stored, so a payload that cannot be
            // parsed throws before the saved copy is overwritten.
            instance = Serializer.DeserializeObject<T>(obj.args[0].RawData);
            Serializer.Save(null, obj.args[0].RawData, SERIALIZED_PERSISTENT_FILENAME);
        }
        if (OnFetchFinishCallback != null)
            OnFetchFinishCallback.Invoke();
    }

    public void UploadToServerEditor()
    {
    }

    private void OnUploadSuccessful(WSCallback obj, string log)
    {
        Debug.Log(log + " Upload Successfull");
    }
}
