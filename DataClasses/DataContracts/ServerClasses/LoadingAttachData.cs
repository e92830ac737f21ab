/*
 * Declares an empty class with no members or contract attributes.
 */
namespace DataClasses.DataContracts.ServerClasses
{
	public class LoadingAttachData
	{

	}
}
