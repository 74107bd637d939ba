/*
 * A framed tap target whose grid stacks the title label and a cached image in one cell; the image
 * is added last, so a set image draws over the title. Title and ImageSource reach those views
 * through their property-changed callbacks, and a tap anywhere raises Tapped.
 */
using System;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A bordered button showing its Title, or its image (a sponsor logo) when it has one; a tap
    /// raises Tapped.
    /// </summary>
    public class QUATEZOTextImageButton : Frame
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(QUATEZOTextImageButton), null, propertyChanged: (b, o, n) => ((QUATEZOTextImageButton)b).titleLabel.Text = (string)n);
        /// <summary>
        /// An empty string is turned into null, so the image clears instead of trying to load an
        /// empty source.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(string), typeof(QUATEZOTextImageButton), null, propertyChanged: (b, o, n) => ((QUATEZOTextImageButton)b).image.Source = string.IsNullOrEmpty((string)n) ? null : (string)n);

        public event EventHandler Tapped;

        readonly Label titleLabel = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        readonly CachedImage image = new CachedImage { Aspect = Aspect.AspectFit };

        public QUATEZOTextImageButton()
        {
            // Thin side padding and no shadow keep the frame close to its content.
            Padding = new Thickness(4, 0);
            CornerRadius = 4;
            HasShadow = false;
            BackgroundColor = Color.Transparent;
            Content = new Grid { Children = { titleLabel, image } };
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Tapped?.Invoke(this, EventArgs.Empty)) });
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public string ImageSource
        {
            get => (string)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }
    }
}
