/*
 * Builds a two-row grid: a 40-unit row with the title and, in the right column, the check and
 * arrow marks, then a 1-unit border row across both columns. Title and IsSelected come from the
 * row's binding context by path, while the arrow and border follow this control's own properties.
 * One tap recognizer on the whole grid calls OnTapped, which prefers the command and falls back to
 * the event, never both.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SelriTra.Controls
{
    /// <summary>
    /// A selectable row showing its QUATEZOCheckMenuItem's Title, with a check mark while the item
    /// IsSelected. A tap runs ItemSelectedCommand with the item, or else raises ItemSelectedTapped.
    /// </summary>
    public class QUATEZOTextCheckGrid : Grid
    {
        /// <summary>
        /// Pushed straight onto the title label; a null style clears it.
        /// </summary>
        public static readonly BindableProperty TextItemStyleProperty = BindableProperty.Create(nameof(TextItemStyle), typeof(Style), typeof(QUATEZOTextCheckGrid), null, propertyChanged: (b, o, n) => ((QUATEZOTextCheckGrid)b).titleLabel.Style = (Style)n);
        public static readonly BindableProperty IsCheckImageVisibleProperty = BindableProperty.Create(nameof(IsCheckImageVisible), typeof(bool), typeof(QUATEZOTextCheckGrid), true);
        public static readonly BindableProperty IsArrowImageVisibleProperty = BindableProperty.Create(nameof(IsArrowImageVisible), typeof(bool), typeof(QUATEZOTextCheckGrid), false);
        public static readonly BindableProperty IsArrowImageColorProperty = BindableProperty.Create(nameof(IsArrowImageColor), typeof(bool), typeof(QUATEZOTextCheckGrid), false);
        public static readonly BindableProperty IsNotPopupProperty = BindableProperty.Create(nameof(IsNotPopup), typeof(bool), typeof(QUATEZOTextCheckGrid), false);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(QUATEZOTextCheckGrid), Color.Transparent);
        public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(nameof(ItemSelectedCommand), typeof(ICommand), typeof(QUATEZOTextCheckGrid), null);

        public event EventHandler ItemSelectedTapped;

        readonly Label titleLabel = new Label { VerticalOptions = LayoutOptions.Center };

        public QUATEZOTextCheckGrid()
        {
            // The Star column takes the rest of the width; the Auto column is as wide as its
            // marks.
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = 40 });
            RowDefinitions.Add(new RowDefinition { Height = 1 });
            titleLabel.SetBinding(Label.TextProperty, "Title");
            Children.Add(titleLabel, 0, 0);

            var checkLabel = new Label { Text = "✓", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(8, 0) };
            // Bound to the item, so the check mark follows the item's IsSelected.
            checkLabel.SetBinding(IsVisibleProperty, "IsSelected");
            // The check and arrow share column 1, row 0, so with both visible they draw over each
            // other.
            Children.Add(checkLabel, 1, 0);

            var arrowLabel = new Label { Text = "›", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(8, 0) };
            // Source is this control, so the arrow follows IsArrowImageVisible rather than the
            // item.
            arrowLabel.SetBinding(IsVisibleProperty, new Binding(nameof(IsArrowImageVisible), source: this));
            Children.Add(arrowLabel, 1, 0);

            var border = new BoxView();
            border.SetBinding(BoxView.ColorProperty, new Binding(nameof(BorderColor), source: this));
            // Columns 0 to 2 in row 1, the 1-unit strip, forming a full-width line under the row.
            Children.Add(border, 0, 2, 1, 2);

            // Placed on the grid itself, so a tap anywhere in the row counts, not just on the
            // text.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(OnTapped) });
        }

        public Style TextItemStyle
        {
            get => (Style)GetValue(TextItemStyleProperty);
            set => SetValue(TextItemStyleProperty, value);
        }

        public bool IsCheckImageVisible
        {
            get => (bool)GetValue(IsCheckImageVisibleProperty);
            set => SetValue(IsCheckImageVisibleProperty, value);
        }

        public bool IsArrowImageVisible
        {
            get => (bool)GetValue(IsArrowImageVisibleProperty);
            set => SetValue(IsArrowImageVisibleProperty, value);
        }

        public bool IsArrowImageColor
        {
            get => (bool)GetValue(IsArrowImageColorProperty);
            set => SetValue(IsArrowImageColorProperty, value);
        }

        public bool IsNotPopup
        {
            get => (bool)GetValue(IsNotPopupProperty);
            set => SetValue(IsNotPopupProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public ICommand ItemSelectedCommand
        {
            get => (ICommand)GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        void OnTapped()
        {
            if (ItemSelectedCommand != null)
                ItemSelectedCommand.Execute(BindingContext);
            else
                ItemSelectedTapped?.Invoke(this, EventArgs.Empty);
        }
    }
}
