/*
 * Groups strings, lists of certificates and attachments, and numeric values as public fields, with
 * no logic or checks of its own.
 */
namespace ClientCore
{
    public class CooperationOutMessageData
    {
        public string Topic;
        public string PostLetters;
        public string MesGuid;
        public System.Collections.Generic.List<string> TechInfo;
        public System.Collections.Generic.List<System.Security.Cryptography.X509Certificates.X509Certificate2> RecieversCertificate;
        public System.Collections.Generic.List<ClientCore.AttachData> attachments;
        public short IsDelivOrder;
        public short IsReadOrder;
        public uint IdTypeMes;

        /// <summary>
        /// The constructor sets nothing, so strings and lists stay null and numbers stay zero until
        /// a caller assigns them.
        /// </summary>
        public CooperationOutMessageData()
        {
        }
    }
}
