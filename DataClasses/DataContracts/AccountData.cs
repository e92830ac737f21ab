using System;
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// The account a session belongs to: its alias (name@space), space id and last call time.
    /// </summary>
    [DataContract]
    public class AccountData
    {
        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public long SpaceID { get; set; }

        [DataMember]
        public DateTime LastCall { get; set; }
    }
}
