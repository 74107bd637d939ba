namespace SelriTra.Models.Enums
{
	/// <summary>
	/// ErrorMsg is the zero value and therefore the default.
	/// </summary>
	public enum MessageTypes
	{
		ErrorMsg,
		InformationMsg,
		WarningMsg,
		SuccessMsg,
		// Closes itself after a countdown instead of dimming the screen.
		ToastMsg
	}
}
