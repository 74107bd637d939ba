using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    public partial class MatchCommentaryGrid : Grid    {
    }
}
