using System.Threading.Tasks;
using Xamarin.Forms;

namespace SelriTra.Extensions
{
    public static class ViewAnimationExtensions
    {
        /// <summary>
        /// Animates HeightRequest from its current value to height, as FadeTo does for Opacity.
        /// </summary>
        public static Task<bool> HeightTo(this VisualElement view, double height, uint length = 250, Easing easing = null)
        {
            var done = new TaskCompletionSource<bool>();
            var from = view.HeightRequest < 0 ? view.Height : view.HeightRequest;
            new Animation(v => view.HeightRequest = v, from, height, easing)
                .Commit(view, nameof(HeightTo), 16, length, finished: (v, cancelled) => done.SetResult(cancelled));
            return done.Task;
        }
    }
}
