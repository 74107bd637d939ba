using System.Windows.Input;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawMatchGrid : Grid
    {
    }
}
