/*
 * Serializable record pairing a URL with its request time as a long.
 */
using System;

[Serializable]
public class AnalyticsEntry
{

    public long RequestTime;
    public string URL;

}
