/*
 * Subclass of Entry that adds no properties or behavior of its own.
 */
using Xamarin.Forms;

namespace SelriTra.Components
{
	public class CustomEntry : Entry
	{
		public CustomEntry()
		{
		}
	}
}
