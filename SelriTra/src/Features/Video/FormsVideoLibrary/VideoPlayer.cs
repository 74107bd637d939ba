/*
 * A Xamarin.Forms view that holds a video source and its descriptive data (title, channel, page
 * title, association type and a telemetry value) as bindable properties. A renderer or page can
 * read these values, and XAML bindings keep them in step with a view-model. The constructor looks
 * up a telemetry service through DependencyService, and the view exposes an UpdateStatus event for
 * subscribers.
 */
using SelriTra.Abstractions;
using SelriTra.Models.Enums;
using System;
using Xamarin.Forms;

namespace SelriTra.Features.Video.FormsVideoLibrary
{
    public class VideoPlayer : View
    {
        /// <summary>
        /// Set by the constructor from DependencyService. It is a public field, so callers can also
        /// replace it after construction.
        /// </summary>
        public ITelemetryService TelemetryService;
        public event EventHandler UpdateStatus;

        /// <summary>
        /// Every property here is created with BindingMode.TwoWay and a null default, so a value
        /// written by the renderer or by code flows back to the bound source.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoPlayer), null, BindingMode.TwoWay);

        public static readonly BindableProperty AssociationTypeProperty =
            BindableProperty.Create(nameof(AssociationType), typeof(AssociationType), typeof(VideoPlayer), null, BindingMode.TwoWay);
        
        public static readonly BindableProperty TelemetryValueProperty =
            BindableProperty.Create(nameof(TelemetryValue), typeof(string), typeof(VideoPlayer), null, BindingMode.TwoWay);
        
        public static readonly BindableProperty VideoTitleProperty =
            BindableProperty.Create(nameof(VideoTitle), typeof(string), typeof(VideoPlayer), null, BindingMode.TwoWay);
        
        public static readonly BindableProperty VideoChannelProperty =
            BindableProperty.Create(nameof(VideoChannel), typeof(string), typeof(VideoPlayer), null, BindingMode.TwoWay);

        public static readonly BindableProperty PageTitleProperty =
            BindableProperty.Create(nameof(PageTitle), typeof(string), typeof(VideoPlayer), null, BindingMode.TwoWay);

        public VideoPlayer()
        {
            TelemetryService = DependencyService.Get<ITelemetryService>();
        }

        /// <summary>
        /// Each CLR property only forwards to GetValue/SetValue on its BindableProperty, so
        /// bindings, styles and direct assignment all share one stored value.
        /// </summary>
        public string Source
        {
            get { return (string)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public AssociationType AssociationType
        {
            get { return (AssociationType)GetValue(AssociationTypeProperty); }
            set { SetValue(AssociationTypeProperty, value); }
        }

        public string TelemetryValue
        {
            get { return (string)GetValue(TelemetryValueProperty); }
            set { SetValue(TelemetryValueProperty, value); }
        }

        public string VideoTitle
        {
            get { return (string)GetValue(VideoTitleProperty); }
            set { SetValue(VideoTitleProperty, value); }
        }

        public string VideoChannel
        {
            get { return (string)GetValue(VideoChannelProperty); }
            set { SetValue(VideoChannelProperty, value); }
        }

        public string PageTitle
        {
            get { return (string)GetValue(PageTitleProperty); }
            set { SetValue(PageTitleProperty, value); }
        }
    }
}
