using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// Message exchanged with the server: the signed and encrypted CMS, its history log, flags and the
    /// recipients' certificates; attachments travel separately, named by their GUIDs.
    /// </summary>
    [DataContract]
    public class MailMessageData
    {
        [DataMember]
        public Guid MessageGuid { get; set; }

        [DataMember]
        public byte[] CMS { get; set; }

        [DataMember]
        public byte[] RedirectCMS { get; set; }

        [DataMember]
        public byte[] LogHistED { get; set; }

        [DataMember]
        public string DBVersion { get; set; }

        [DataMember]
        public short IsDeliveryOrder { get; set; }

        [DataMember]
        public short IsReadOrder { get; set; }

        [DataMember]
        public uint TypeMessageID { get; set; }

        [DataMember]
        public List<Guid> AttachmentsGuids { get; set; }

        [DataMember]
        public List<byte[]> RecieversList { get; set; }

        [DataMember]
        public DateTime DateCreate { get; set; }

        /// <summary>Set by the server when it registers the message.</summary>
        [DataMember]
        public DateTime? DateRegistr { get; set; }

        /// <summary>Number of messages waiting for the client, counted by the server.</summary>
        [DataMember]
        public uint MessageCount { get; set; }
    }
}
