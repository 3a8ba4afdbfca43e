/*
 * Protobuf settings record for store IDs, build number, version and app name, loaded and cached
 * through ProtoLoader from ComponentSettings_proto.
 */
using System;
using ProtoBuf;
using UnityEngine;

namespace RalroRo{
    /// <summary>
    /// Settings of the build.
    /// Example: o.Preload();o.Fetch();var r = o.InBuild;
    /// </summary>
    [Serializable][ProtoContract]
    public class ComponentSettings:ProtoLoader<ComponentSettings>
    {
        
        [ProtoMember(1)]public string AndroidStoreID;
        [ProtoMember(2)]public string iOSStoreID;

        [ProtoMember(3)] public int AppBuild;
        [ProtoMember(4)] public bool IsGameScriptsInPluginsFolder;
        [ProtoMember(5)] public string AppVersion;

        [ProtoMember(6)] public string AppName;

        /// <summary>
        /// These two fields have no ProtoMember, so they are not in the protobuf data and hold
        /// defaults after any load.
        /// </summary>
        public bool CrashReport;
        public string CrashReportId;
    }
}
