using System;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Localization
{
    /// <summary>
    /// Flow direction of the current app culture: right-to-left for right-to-left languages.
    /// </summary>
    public class LocationToFlowDirection : IMarkupExtension<FlowDirection>
    {
        public FlowDirection ProvideValue(IServiceProvider serviceProvider)
        {
            return CrossMultilingual.Current.CurrentCultureInfo.TextInfo.IsRightToLeft ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
