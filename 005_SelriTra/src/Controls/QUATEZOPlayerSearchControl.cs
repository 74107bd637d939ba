using System;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A search prompt showing its Placeholder; a tap raises SearchFocusTapped so the page can open
    /// its search field.
    /// </summary>
    public class QUATEZOPlayerSearchControl : ContentView
    {
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(QUATEZOPlayerSearchControl), null);
        public static readonly BindableProperty SearchTextColorProperty = BindableProperty.Create(nameof(SearchTextColor), typeof(Color), typeof(QUATEZOPlayerSearchControl), Color.Default);
        public static readonly BindableProperty SearchBackgroundColorProperty = BindableProperty.Create(nameof(SearchBackgroundColor), typeof(Color), typeof(QUATEZOPlayerSearchControl), Color.Default);

        public event EventHandler SearchFocusTapped;

        public QUATEZOPlayerSearchControl()
        {
            var label = new Label { VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Placeholder), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(SearchTextColor), source: this));
            label.SetBinding(BackgroundColorProperty, new Binding(nameof(SearchBackgroundColor), source: this));
            label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SearchFocusTapped?.Invoke(this, EventArgs.Empty)) });
            Content = label;
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public Color SearchTextColor
        {
            get => (Color)GetValue(SearchTextColorProperty);
            set => SetValue(SearchTextColorProperty, value);
        }

        public Color SearchBackgroundColor
        {
            get => (Color)GetValue(SearchBackgroundColorProperty);
            set => SetValue(SearchBackgroundColorProperty, value);
        }
    }
}
