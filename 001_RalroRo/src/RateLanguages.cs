using System.Collections.Generic;
using UnityEngine;

public class RateLanguages : ScriptableObject
{
    private static RateLanguages instance;
    public List<Language> Languages = new List<Language>();

    private static RateLanguages Instance
    {
        get
        {
            // Loaded lazily from a Resources asset named RateLanguages; if none exists an empty
            // in-memory instance is created instead, so this never returns null.
            if (instance == null)
            {
                instance = Resources.Load("RateLanguages") as RateLanguages;
                if (instance == null)
                {
                    instance = CreateInstance<RateLanguages>();
                }
            }
            return instance;
        }
    }
}
