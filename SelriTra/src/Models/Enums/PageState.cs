/*
 * Page load states; Loading is zero, so it is the default.
 */
namespace SelriTra.Models.Enums
{
	public enum PageState
	{
		Loading,
		Success,
		Error,
		Empty
	}
}
