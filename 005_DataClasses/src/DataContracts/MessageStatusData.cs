using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// Delivery state of a message as the server reports it; the client only passes the list on, so
    /// no members are read from it yet.
    /// </summary>
    [DataContract]
    public class MessageStatusData
    {
    }
}
