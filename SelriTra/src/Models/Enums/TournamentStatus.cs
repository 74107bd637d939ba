/*
 * Three tournament progress states; NotStarted is the zero value.
 */
namespace SelriTra.Models.Enums
{
	public enum TournamentStatus
	{
		NotStarted,
		Started,
		Completed
	}
}
