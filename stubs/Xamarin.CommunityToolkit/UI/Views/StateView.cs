// Stand-in for Xamarin.CommunityToolkit.UI.Views.StateView: the view a StateLayout shows for one state, built from Template RepeatCount times.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class StateView : StackLayout
    {
        public static readonly BindableProperty StateKeyProperty =
            BindableProperty.Create(nameof(StateKey), typeof(LayoutState), typeof(StateView), LayoutState.None);

        public static readonly BindableProperty CustomStateKeyProperty =
            BindableProperty.Create(nameof(CustomStateKey), typeof(string), typeof(StateView));

        public static readonly BindableProperty RepeatCountProperty =
            BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(StateView), 1);

        public static readonly BindableProperty TemplateProperty =
            BindableProperty.Create(nameof(Template), typeof(DataTemplate), typeof(StateView));

        public StateView() => Spacing = 0;

        public LayoutState StateKey
        {
            get => (LayoutState)GetValue(StateKeyProperty);
            set => SetValue(StateKeyProperty, value);
        }

        public string CustomStateKey
        {
            get => (string)GetValue(CustomStateKeyProperty);
            set => SetValue(CustomStateKeyProperty, value);
        }

        public int RepeatCount
        {
            get => (int)GetValue(RepeatCountProperty);
            set => SetValue(RepeatCountProperty, value);
        }

        public DataTemplate Template
        {
            get => (DataTemplate)GetValue(TemplateProperty);
            set => SetValue(TemplateProperty, value);
        }

        // Called by StateLayout each time this view is shown: fresh copies of the template, RepeatCount of them.
        internal void Build()
        {
            if (Template == null)
                return;

            Children.Clear();
            for (var i = 0; i < RepeatCount; i++)
            {
                var content = Template.CreateContent();
                Children.Add(content is ViewCell cell ? cell.View : (View)content);
            }
        }
    }
}
