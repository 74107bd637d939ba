using SelriTra.Models;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class VideoPortraitFrame : Frame
    {

        /// <summary>
        /// Two-way by default, so a view model bound here can receive a value written back from the
        /// control. Every change replaces the tap recognizer with one that uses the new command.
        /// </summary>
        public static readonly BindableProperty SelectedVideoCommandProperty = BindableProperty.Create(nameof(SelectedVideoCommand), typeof(ICommand), typeof(VideoPortraitFrame), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnSelectedVideoCommandChanged);

        public static readonly BindableProperty FeaturedVideoProperty = BindableProperty.Create(nameof(FeaturedVideo), typeof(Article), typeof(VideoPortraitFrame), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);

        private TapGestureRecognizer _selectedVideoTap;

        public ICommand SelectedVideoCommand
        {
            get { return (ICommand)GetValue(SelectedVideoCommandProperty); }
            set { SetValue(SelectedVideoCommandProperty, value); }
        }

        public VideoPortraitFrame()
        {           
            InitializeComponent();
        }

        public Article FeaturedVideo
        {
            get => (Article)GetValue(FeaturedVideoProperty);
            set => SetValue(FeaturedVideoProperty, value);
        }

        /// <summary>
        /// When the context is an Article, it also becomes FeaturedVideo, which the image binds to.
        /// Any other context type leaves FeaturedVideo unchanged.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (BindingContext != null)
            {
                var model = BindingContext as Article;
                if (model != null)
                {
                    FeaturedVideo = model;
                }
            }
        }

        /// <summary>
        /// Each assignment of a new command replaces the TapGestureRecognizer added earlier. The
        /// parameter follows the current BindingContext.
        /// </summary>
        private static void OnSelectedVideoCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (VideoPortraitFrame)bindable;
            // This skips only an unchanged, non-null value. Setting null still adds a recognizer
            // whose command is null.
            if (newValue == oldValue && newValue != null)
                return;

            if (control._selectedVideoTap != null)
                control.GestureRecognizers.Remove(control._selectedVideoTap);

            var t = new TapGestureRecognizer
            {
                Command = control.SelectedVideoCommand
            };
            t.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(nameof(BindingContext), source: control));
            control._selectedVideoTap = t;
            control.GestureRecognizers.Add(t);
        }

    }
}
