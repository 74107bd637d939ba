/*
 * HTTP verbs by name; GET comes first, so it is the zero value.
 */
namespace SelriTra.Models.Enums
{
	public enum RestWebMethod
	{
		GET, DELETE, PATCH, POST, PUT
	}
}
