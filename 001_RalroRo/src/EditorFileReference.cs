using System;
using System.IO;
using UnityEngine;

//Class for storing path information for assets to be found at runtime
[Serializable]
public class EditorFileReference
{
    public string Name;

    public string Path;

    public string GUID;

    public int LocalIdentifier;

    public static bool operator ==(EditorFileReference a, EditorFileReference b)
    {
        // If both are null, or both are same instance, return true.
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        // If one is null, but not both, return false.
        if (((object)a == null) || ((object)b == null))
        {
            return false;
        }

        return a.GUID == b.GUID && a.Path == b.Path && a.LocalIdentifier == b.LocalIdentifier;
    }

    public static bool operator !=(EditorFileReference a, EditorFileReference b)
    {
        return !(a == b);
    }

    public override string ToString()
    {
        return Name + " " + GUID + " " + Path + " " + LocalIdentifier;
    }

    public override bool Equals(object obj)
    {
        // A non-EditorFileReference argument becomes null, so Equals returns false for any other
        // type.
        return this == (obj as EditorFileReference);
    }

    /// <summary>
    /// Name is mixed into the hash although == ignores it, so two equal references with different
    /// Names can hash differently in dictionaries and sets.
    /// </summary>
    public override int GetHashCode()
    {
        // Null or empty strings and a zero identifier are skipped, so all-empty fields give a hash
        // of 1.
        int hash = 1;
        if (!string.IsNullOrEmpty(Name))
        {
            hash ^= Name.GetHashCode();
        }
        if (!string.IsNullOrEmpty(Path))
        {
            hash ^= Path.GetHashCode();
        }
        if (!string.IsNullOrEmpty(GUID))
        {
            hash ^= GUID.GetHashCode();
        }
        if (LocalIdentifier != 0)
        {
            hash ^= LocalIdentifier.GetHashCode();
        }
        return hash;
    }
}
