using System;
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// An account of the enterprise that is online, with the time of its last call to the server.
    /// </summary>
    [DataContract]
    public class OnlineAccountData
    {
        [DataMember]
        public string AccountGuid { get; set; }

        [DataMember]
        public DateTime? LastCall { get; set; }
    }
}
