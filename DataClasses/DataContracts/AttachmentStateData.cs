/*
 * Carries an attachment's transfer state as a serializable contract: the last byte position
 * written and whether an error occurred.
 */
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// клас описывает состояние аттачмента
    /// </summary>
    [DataContract]
    public class AttachmentStateData
    {
        [DataMember]
        public long LastByteWritten { get; set; }

        [DataMember]
        public bool ErrorOccured { get; set; }
        
    }
}
