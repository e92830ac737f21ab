using DataClasses;
using RenraDex;
using System.Security.Cryptography.X509Certificates;
using ModuleMailCooperate;

namespace ClientCore
{
	public partial class TalvivioOperationED : IOperationED
	{
		private string _NameObjLabel = string.Empty;
		private string _NameObjProgressBar = string.Empty;

		#region Constructors

		public TalvivioOperationED()
		{ }

		#endregion
	}
}
