namespace SelriTra.Models.Enums
{
	/// <summary>
	/// Enum for Favourites error codes.
	/// </summary>
	public enum FavouriteAlertsErrorType
	{
		/// <summary>
		/// The maximum count exceeded.
		/// </summary>
		MaxCountExceeded,
		/// <summary>
		/// The save error encountered.
		/// </summary>
		SaveError,
		/// <summary>
		/// The success.
		/// </summary>
		Success
	}
}
