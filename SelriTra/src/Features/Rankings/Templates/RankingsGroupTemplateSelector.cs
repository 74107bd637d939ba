/*
 * Chooses the group header template. On iOS the ListView's TabIndex decides which header is used;
 * on every other platform the Android header is returned. The group item itself is never
 * inspected.
 */
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Templates
{
    public class RankingsGroupTemplateSelector : DataTemplateSelector
    {
        public DataTemplate iOSHeaderTemplate { get; set; }
        public DataTemplate iOSLiveHeaderTemplate { get; set; }
        public DataTemplate droidHeaderTemplate { get; set; }

         public RankingsGroupTemplateSelector()
        {
        }
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // TabIndex 1 gives the standard header; any other value, including 0, gives the
                // live header.
                if((container as ListView).TabIndex == 1)
                {
                    return iOSHeaderTemplate;
                }
                else
                {
                    return iOSLiveHeaderTemplate;
                }
            }
            else
            {
                return droidHeaderTemplate;
            }
        }
    }
}
