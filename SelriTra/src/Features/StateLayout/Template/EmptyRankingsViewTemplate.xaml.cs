/*
 * A Xamarin.Forms grid whose player and partner layout is resized through write-only properties,
 * switching between one tall player row and two shorter rows.
 */
using Xamarin.Forms;

namespace SelriTra.Features.StateLayout.Template {
    
    public partial class EmptyRankingsViewTemplate : Grid {
        
        public EmptyRankingsViewTemplate() {
            this.InitializeComponent();
        }
        
        public bool IsDoubles {
            set {
                // Singles sets only the player row to 40 and leaves the partner row, column and
                // view unchanged.
                if(!value)
                    PlayerRow.Height = 40;
                else
                {
                    PlayerRow.Height = PartnerRow.Height = 22;
                    PartnerHeadShotCol.Width = 24;
                    PartnerView.WidthRequest = 115;
                }
            }
        }
        
        public bool IsEvenRow {
            set {
                // The assigned value is ignored, so setting true or false both give the player
                // view a 115-unit width.
                PlayerView.WidthRequest = 115;
            }
        }
    }
}
