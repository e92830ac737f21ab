/*
 * Describes the local machine as a data contract: its IP addresses, machine and user names,
 * application path and free-form comments.
 */
using System.Net;
using System.Runtime.Serialization;

namespace DataClasses.DataContracts
{


	[DataContract()]
	public class LocalMachineData
	{
		[DataMember]
		public IPAddress[] LocalClientIPs;

		[DataMember]
		public string LocalMachineName;

		[DataMember]
		public string MachineUserName;

		[DataMember]
		public string ApplicationPath;

		[DataMember]
		public string Comments;

	}
}
