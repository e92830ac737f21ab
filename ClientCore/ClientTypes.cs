/*
 * Declares an attachment record (GUID, path, file name) and a delegate type mapping a cooperation
 * out-message to an object.
 */
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using DataClasses;

namespace ClientCore
{
    public struct AttachData
    {
        public Guid attGuid;
        public String Path;
        public String FileName;
    }
    
    public delegate Object SendCooperationMessageDelegate(CooperationOutMessageData message);
}
