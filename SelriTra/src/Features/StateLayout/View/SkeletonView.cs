/*
 * A box that fades to half opacity and back, 750 ms each way, restarted every 1.5 seconds by a
 * repeating timer.
 */
using System;
using Xamarin.Forms;

namespace SelriTra.Features.StateLayout.View
{
  public class SkeletonView : BoxView
  {
    public SkeletonView()
    {
      Device.StartTimer(TimeSpan.FromSeconds(1.5), () =>
        {
          this.FadeTo(0.5, 750, Easing.CubicInOut).ContinueWith(x => { this.FadeTo(1, 750, Easing.CubicInOut); });
          return true;
        }
      );
    }
  }
}
