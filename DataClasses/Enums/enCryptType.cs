/*
 * Lists crypto types; Talvivio, value 1, is the only member.
 */
namespace DataClasses.Enums
{
	public enum enCryptType
	{
		Talvivio = 1,
	}
}
