/*
 * Seven draw codes; MS, MD, QS and QD match the strings in ServiceConstants.
 */
namespace SelriTra.Models.Enums
{
	public enum DrawEventType
	{
		MS,
		MD,
		QS,
		QD,
		LS,
		LD,
		RS
	}
}
