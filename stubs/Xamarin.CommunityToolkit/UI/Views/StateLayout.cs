// Stand-in for Xamarin.CommunityToolkit.UI.Views.StateLayout: attached properties that swap a layout's children for the StateView
// of its current state, and put the original children back when the state is None or has no StateView.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public static class StateLayout
    {
        // The children a layout had before a StateView replaced them; present only while a StateView is shown.
        static readonly ConditionalWeakTable<Layout<View>, List<View>> originalChildren = new ConditionalWeakTable<Layout<View>, List<View>>();

        public static readonly BindableProperty CurrentStateProperty =
            BindableProperty.CreateAttached("CurrentState", typeof(LayoutState), typeof(StateLayout), LayoutState.None,
                propertyChanged: (b, o, n) => Update(b));

        public static readonly BindableProperty CurrentCustomStateKeyProperty =
            BindableProperty.CreateAttached("CurrentCustomStateKey", typeof(string), typeof(StateLayout), null,
                propertyChanged: (b, o, n) => Update(b));

        // Nothing is animated here, so the value is only kept.
        public static readonly BindableProperty AnimateStateChangesProperty =
            BindableProperty.CreateAttached("AnimateStateChanges", typeof(bool), typeof(StateLayout), true);

        public static readonly BindableProperty StateViewsProperty =
            BindableProperty.CreateAttached("StateViews", typeof(IList<StateView>), typeof(StateLayout), null,
                defaultValueCreator: CreateStateViews);

        public static LayoutState GetCurrentState(BindableObject b) => (LayoutState)b.GetValue(CurrentStateProperty);

        public static string GetCurrentCustomStateKey(BindableObject b) => (string)b.GetValue(CurrentCustomStateKeyProperty);

        public static bool GetAnimateStateChanges(BindableObject b) => (bool)b.GetValue(AnimateStateChangesProperty);

        // Created on first use, so XAML's <xct:StateLayout.StateViews> and code can add to it.
        public static IList<StateView> GetStateViews(BindableObject b) => (IList<StateView>)b.GetValue(StateViewsProperty);

        static object CreateStateViews(BindableObject b)
        {
            var views = new ObservableCollection<StateView>();
            views.CollectionChanged += (s, e) => Update(b);
            return views;
        }

        static void Update(BindableObject b)
        {
            if (!(b is Layout<View> layout))
                return;

            var state = GetCurrentState(b);
            var key = GetCurrentCustomStateKey(b);
            var stateView = state == LayoutState.None ? null : GetStateViews(b)
                .FirstOrDefault(v => v.StateKey == state && (state != LayoutState.Custom || v.CustomStateKey == key));

            // Put the original children back first, keeping any the app added while a StateView was shown.
            if (originalChildren.TryGetValue(layout, out var saved))
            {
                originalChildren.Remove(layout);
                var addedMeanwhile = layout.Children.Where(c => !(c is StateView)).ToList();
                layout.Children.Clear();
                foreach (var child in saved.Concat(addedMeanwhile))
                    layout.Children.Add(child);
            }

            if (stateView == null)
                return;

            originalChildren.Add(layout, layout.Children.ToList());
            layout.Children.Clear();
            stateView.Build();
            layout.Children.Add(stateView);
        }
    }
}
