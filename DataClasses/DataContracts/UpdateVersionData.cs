/*
 * Returned by GetLastVersionInfo to give the client the newest available version and the URL for
 * the update, as two serialized properties.
 */
using System;
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    [DataContract]
    public class UpdateVersionData
    {
        private Version lastVer;

        [DataMember]
        public Version LastVersion
        {
            get { return lastVer; }
            set { lastVer = value; }
        }

        private string updateUrl;

        [DataMember]
        public string UpdateUrl
        {
            get { return updateUrl; }
            set { updateUrl = value; }
        }

    }
}
