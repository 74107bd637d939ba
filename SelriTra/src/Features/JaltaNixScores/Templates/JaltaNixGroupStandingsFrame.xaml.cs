/*
 * A reusable view that takes a list of group standings teams through one bindable property for its
 * XAML layout to display. The code-behind holds no logic beyond exposing that property and loading
 * the compiled XAML.
 */
using System.Collections.Generic;
using SelriTra.Convertors;
using SelriTra.Features.JaltaNixScores.Models;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixGroupStandingsFrame : ContentView
    {
        /// <summary>
        /// Starts as null, so the view has no teams until a list is bound. OneWay means values flow
        /// only from the binding source into this view.
        /// </summary>
        public static readonly BindableProperty TeamsItemSourceProperty = BindableProperty.Create(propertyName: nameof(TeamsItemSource),
                                                                                                   returnType: typeof(List<GroupStandingsTeams>),
                                                                                                   declaringType: typeof(JaltaNixGroupStandingsFrame),
                                                                                                   defaultValue: null,
                                                                                                   defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Reads and writes go straight through GetValue/SetValue so bindings and code share one
        /// stored value; bindings bypass this setter, so extra logic here would not run.
        /// </summary>
        public List<GroupStandingsTeams> TeamsItemSource
        {
            get { return (List<GroupStandingsTeams>)GetValue(JaltaNixGroupStandingsFrame.TeamsItemSourceProperty); }
            set { SetValue(JaltaNixGroupStandingsFrame.TeamsItemSourceProperty, value); }
        }

        public JaltaNixGroupStandingsFrame()
        {
            // Builds the XAML-defined children.
            this.InitializeComponent();
        }
    }
}
