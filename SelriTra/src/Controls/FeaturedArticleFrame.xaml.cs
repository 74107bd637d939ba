/*
 * Turns a tap into a command call that carries the Article this frame is bound to. The tap handler
 * checks BindingContext and runs whichever command is set through the bindable property.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SelriTra.Models;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeaturedArticleFrame : Frame
    {
        #region ICommands

        /// <summary>
        /// Defaults to null with one-way binding, so a parent binds the command in, and taps do
        /// nothing until one is bound.
        /// </summary>
        public static readonly BindableProperty SelectedArticleCommandProperty =
            BindableProperty.Create(
                "SelectedArticleCommand",
                typeof(ICommand),
                typeof(FeaturedArticleFrame),
                null,
                BindingMode.OneWay);

        #endregion   

        public FeaturedArticleFrame ()
		{
			InitializeComponent ();
        }

        public ICommand SelectedArticleCommand
        {
            get { return (ICommand)GetValue(SelectedArticleCommandProperty); }
            set { SetValue(SelectedArticleCommandProperty, value); }
        }

        private void SelectedArticleGestureRecognizer_OnTapped(object sender, EventArgs args)
        {
            // Taps are ignored unless the context is an Article, and that article becomes the
            // command parameter.
            if (BindingContext is Article article)
                SelectedArticleCommand?.Execute(article);
        }
    }
}
