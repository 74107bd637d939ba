using SelriTra.Extensions;

namespace SelriTra.Models.Enums
{
	public enum VideoBy
	{
		/// <summary>
		/// StringValue gives the lower-case word for each source kind.
		/// </summary>
		[StringValue("channel")]
		Channel,
		[StringValue("tournament")]
		Tournament,
		[StringValue("player")]
		Player,
		// A single video named by its id (deep links); the service lists the current week for it.
		[StringValue("videoid")]
		VideoId
	}
}
