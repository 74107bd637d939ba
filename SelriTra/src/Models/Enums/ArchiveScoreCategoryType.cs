/*
 * Two archive score categories: Completed, which is zero, and Draws.
 */
namespace SelriTra.Models.Enums
{
	public enum ArchiveScoreCategoryType
	{
		Completed,
		Draws
	}
}
