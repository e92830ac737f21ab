using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{
    /// <summary>
    /// Sign-in request: the client machine's data and the signed authentication block.
    /// </summary>
    [DataContract]
    public class cLoginData
    {
        [DataMember]
        public LocalMachineData mData;

        [DataMember]
        public byte[] arrSignedData;
    }
}
