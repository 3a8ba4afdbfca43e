/*
 * Plays named sounds through a pool of AudioSourceComp children. An item is found in AudioItems by
 * name; a name that is not listed gets an item made from it (looping when the name says loop or
 * _LP, the default length). Settings holds the volumes that the options set.
 */
using System;
using System.Collections.Generic;
using RalroRo.Attributes;
using UnityEngine;

[RalroRoSingleton(DontDestroyOnLoad = true)]
public class AudioManager : RalroRoSingleton<AudioManager>
{
    /// <summary>
    /// Entry of the generated asset table (AudioManagerGenerated): plays the item named by its
    /// asset path.
    /// </summary>
    public class GeneratedAudioObject
    {
        /// <summary>
        /// Passed as the sound name, so GetItem either finds a listed item with that exact name or
        /// adds one for it.
        /// </summary>
        public string AssetPath;

        public GeneratedAudioObject(string assetPath)
        {
            AssetPath = assetPath;
        }

        public AudioSourceComp Play()
        {
            // A null transform skips Place, so the source stays at the manager's local origin.
            return AudioManager.PlaySound(AssetPath, null);
        }

        public AudioSourceComp Play(Transform transform)
        {
            return AudioManager.PlaySound(AssetPath, transform);
        }

        public AudioSourceComp PlayOverLay(float volume)
        {
            return AudioManager.PlayOverlay(AssetPath, volume);
        }
    }

    public AudioManagerSettings Settings = new AudioManagerSettings();

    public List<AudioItem> AudioItems = new List<AudioItem>();

    /// <summary>
    /// Pool of child sources; Play reuses the first idle one and adds a new child only when all are
    /// playing.
    /// </summary>
    private List<AudioSourceComp> sources = new List<AudioSourceComp>();

    public static float MusicVolume
    {
        get { return Instance.Settings.MusicVolume; }
        set { Instance.Settings.MusicVolume = value; }
    }

    public static float SoundEffectsVolume
    {
        get { return Instance.Settings.SoundEffectsVolume; }
        set { Instance.Settings.SoundEffectsVolume = value; }
    }

    public static AudioSourceComp PlaySound(string name, Transform transform)
    {
        AudioSourceComp source = Instance.Play(Instance.GetItem(name), 1f);
        Place(source, transform);
        return source;
    }

    public static AudioSourceComp PlaySound(SoundEntry entry, Transform transform)
    {
        // The entry's own volume is used, where the string overload always passes 1.
        AudioSourceComp source = Instance.Play(Instance.GetItem(entry.Name), entry.Volume);
        Place(source, transform);
        return source;
    }

    /// <summary>
    /// Plays without position.
    /// </summary>
    public static AudioSourceComp PlayOverlay(string name, float volume)
    {
        return Instance.Play(Instance.GetItem(name), volume);
    }

    public static float GetAudioItemLength(string name)
    {
        // An unlisted name adds a new item, so this query can grow AudioItems and reports
        // DefaultLength for it.
        return Instance.GetItem(name).Length;
    }

    public static bool GetAudioItemIs3D(string name)
    {
        return Instance.GetItem(name).Is3D;
    }

    /// <summary>
    /// Between scenes: stops and destroys every pooled source.
    /// </summary>
    public static void ClearCaches()
    {
        // Returns before Instance is touched when the singleton is not set up yet.
        if (!Initialized)
        {
            return;
        }

        List<AudioSourceComp> list = Instance.sources;
        for (int i = 0; i < list.Count; i++)
        {
            // Entries destroyed elsewhere compare equal to null under Unity's operator and are
            // skipped.
            if (list[i] != null)
            {
                list[i].InternalStop();
                Destroy(list[i].gameObject);
            }
        }
        // After clearing, the next Play builds a fresh source.
        list.Clear();
    }

    private static void Place(AudioSourceComp source, Transform transform)
    {
        if (transform != null)
        {
            source.transform.position = transform.position;
            source.panLevel = 1f;
        }
    }

    private AudioItem GetItem(string name)
    {
        AudioItem item = AudioItems.Find(a => a.Name == name);
        if (item == null)
        {
            item = new AudioItem();
            item.Name = name;
            // For example, Music_Loop matches loop in any case, amb_LP matches the case-sensitive
            // _LP, and amb_lp matches neither, so it does not loop.
            item.Loop = name.IndexOf("loop", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("_LP", StringComparison.Ordinal) >= 0;
            AudioItems.Add(item);
        }
        return item;
    }

    private AudioSourceComp Play(AudioItem item, float volume)
    {
        AudioSourceComp source = null;
        // Drops sources destroyed outside this class before searching, so the loop never calls
        // isPlaying on a destroyed object.
        sources.RemoveAll(s => s == null);
        for (int i = 0; i < sources.Count; i++)
        {
            if (!sources[i].isPlaying)
            {
                source = sources[i];
                break;
            }
        }

        if (source == null)
        {
            GameObject go = new GameObject("AudioSourceComp");
            // Parents the new source under the manager without changing its local transform
            // values.
            go.transform.SetParent(cachedTransform, false);
            source = go.AddComponent<AudioSourceComp>();
            sources.Add(source);
        }

        // Resets a reused source to the manager's origin; PlaySound's Place runs after this and
        // moves it when a transform is given.
        source.transform.localPosition = Vector3.zero;
        source.Play(item, volume);
        return source;
    }
}
