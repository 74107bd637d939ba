/*
 * Language choices mapped to culture names such as "en-US", plus "Default".
 */
using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	public enum PreferredLanguage{
		
		[StringValue("Default")]
		SystemDefault,
		[StringValue("en-US")]
		English,
		[StringValue("es-ES")]
		Spanish

	}
}
