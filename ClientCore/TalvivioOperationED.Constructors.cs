/*
 * Declares the parameterless constructor of TalvivioOperationED, which sets up no state of its
 * own.
 */
using DataClasses;
using RenraDex;
using System.Security.Cryptography.X509Certificates;
using ModuleMailCooperate;

namespace ClientCore
{
	public partial class TalvivioOperationED : IOperationED
	{
		#region Constructors

		public TalvivioOperationED()
		{ }

		#endregion
	}
}
