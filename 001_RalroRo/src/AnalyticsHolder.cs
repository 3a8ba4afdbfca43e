/*
 * Serializable container for a list of AnalyticsEntry records, starting empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AnalyticsHolder
{
    public List<AnalyticsEntry> Entries = new List<AnalyticsEntry>();
}
