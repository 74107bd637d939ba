/*
 * A Xamarin.Forms Entry subclass that adds no behaviour of its own.
 */
using Xamarin.Forms;

namespace SelriTra.Features.Feedback.Controls
{
    public class FeedBackLineEntry : Entry
    {
        public FeedBackLineEntry() : base()
        {
        }
    }
}
