/*
 * Submits one user's feedback asynchronously and returns a string.
 */
using System.Threading.Tasks;

namespace SelriTra.Features.Feedback
{
    public interface IFeedbackService
    {
        Task<string> SubmitFeedbackAsync(UserFeedback userFeedback);
    }
}
