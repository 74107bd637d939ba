/*
 * A grid control that reports taps on a link item. When tapped, it runs a bound command with the
 * current LinkItem as the parameter, or, if no command is bound, raises a plain event instead.
 */
using SelriTra.Models;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class QUATEZOTextLinkGrid : Grid
	{

        public QUATEZOTextLinkGrid()
        {
			InitializeComponent ();
        }

		/// <summary>
		/// Defaults to null, so the command may receive a null parameter until a link is bound.
		/// </summary>
		public static readonly BindableProperty LinkItemProperty = BindableProperty.Create(nameof(LinkItem), typeof(QUATEZOMoreLink), typeof(QUATEZOTextLinkGrid), null, BindingMode.OneWay);
		public QUATEZOMoreLink LinkItem
		{
			get { return (QUATEZOMoreLink)GetValue(LinkItemProperty); }
			set { SetValue(LinkItemProperty, value); }
		}

		public static readonly BindableProperty LinkSelectedCommandProperty = BindableProperty.Create(nameof(LinkSelectedCommand), typeof(ICommand), typeof(QUATEZOTextLinkGrid), null, BindingMode.OneWay);
		public ICommand LinkSelectedCommand
		{
			get => (ICommand)GetValue(LinkSelectedCommandProperty);
			set => SetValue(LinkSelectedCommandProperty, value);
		}

		public event EventHandler LinkSelectedTapped;

		void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
		{
			// A bound command takes precedence. When one is set, LinkSelectedTapped is not raised.
			if (LinkSelectedCommand != null)
			{
				LinkSelectedCommand.Execute(LinkItem);
				return;
			}

			// Passes the tap's sender and event args through unchanged.
			LinkSelectedTapped?.Invoke(sender, e);
		}
	}
}
