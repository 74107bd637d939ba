// Stand-in for Xamarin.CommunityToolkit.UI.Views.Expander: shows Header always and Content while IsExpanded; tapping the header toggles it.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : StackLayout
    {
        public static readonly BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander), propertyChanged: OnHeaderChanged);

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander), propertyChanged: OnContentChanged);

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false,
                propertyChanged: (b, o, n) => ((Expander)b).ShowContent());

        readonly TapGestureRecognizer headerTap = new TapGestureRecognizer();

        public Expander()
        {
            Spacing = 0;
            // Unlike the toolkit's Expander, tapping runs no Command or Tapped event, and content
            // appears without animation.
            headerTap.Tapped += (s, e) => IsExpanded = !IsExpanded;
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        static void OnHeaderChanged(BindableObject b, object oldValue, object newValue)
        {
            var expander = (Expander)b;
            if (oldValue is View oldHeader)
            {
                oldHeader.GestureRecognizers.Remove(expander.headerTap);
                expander.Children.Remove(oldHeader);
            }
            if (newValue is View header)
            {
                header.GestureRecognizers.Add(expander.headerTap);
                expander.Children.Insert(0, header);
            }
        }

        static void OnContentChanged(BindableObject b, object oldValue, object newValue)
        {
            var expander = (Expander)b;
            if (oldValue is View oldContent)
                expander.Children.Remove(oldContent);
            expander.ShowContent();
        }

        void ShowContent()
        {
            if (Content == null)
                return;

            var shown = Children.Contains(Content);
            if (IsExpanded && !shown)
                Children.Add(Content);
            else if (!IsExpanded && shown)
                Children.Remove(Content);
        }
    }
}
