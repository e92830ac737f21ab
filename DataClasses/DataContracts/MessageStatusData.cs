using System;
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// Delivery state of a sent message at one recipient as the server reports it (a row of the server's
    /// MesRecievers): what CSqlQuery.SetMessageStatus_Update writes into the sender's copy.
    /// </summary>
    [DataContract]
    public class MessageStatusData
    {
        [DataMember]
        public Guid MessageGuid { get; set; }

        /// <summary>The recipient's signing certificate.</summary>
        [DataMember]
        public byte[] RecieverCertificate { get; set; }

        /// <summary>MessageStatus value.</summary>
        [DataMember]
        public int StatusID { get; set; }

        [DataMember]
        public DateTime? DateRecieve { get; set; }
    }
}
