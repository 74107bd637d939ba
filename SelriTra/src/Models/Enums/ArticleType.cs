/*
 * Article kinds with explicit values: Video is 0 and News is 1.
 */
namespace SelriTra.Models.Enums
{
	public enum ArticleType
	{
		Video = 0,
		News = 1
	}
}
