using SelriTra.Controls;
using SelriTra.Features.Rankings.Templates;
using SelriTra.Pages;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings
{
    public partial class RankingsPage : ContentBasePage
    {
    }
}
