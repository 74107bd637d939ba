/*
 * Clears a ListView's SelectedItem in every ItemSelected handler call, so a row does not stay
 * selected after it is tapped.
 */
using Xamarin.Forms;

namespace SelriTra.Behavior
{
    public class DeselectItemBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemSelected += ListView_ItemSelected;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            base.OnDetachingFrom(bindable);
            // Unhooking here stops the handler from running for a ListView the behavior no longer
            // belongs to.
            bindable.ItemSelected -= ListView_ItemSelected;
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var listView = (ListView)sender;
            listView.SelectedItem = null;
        }
    }

}
