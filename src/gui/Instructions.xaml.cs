/*
 * Shows the rules page: the constructor fills the explanations text block with a fixed description
 * of placing, mills, removal, moving, the jump option and board variants.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;

namespace NineMens7.gui
{
    public partial class Instructions : PhoneApplicationPage
    {
        // Costruttore

        public Instructions()
        {
            InitializeComponent();

            // The text is fixed and does not read Settings, so it describes nine pieces per player
            // whatever piece count or board is chosen.
            explanations.Text = "Each player has nine pieces which can be moved among the board. The object of the game is to leave the opposing player with fewer than three pieces or no legal moves.\n\n"+

"The game begins with an empty board. Players take turns placing their pieces on empty spots. Once all eighteen pieces have been used, players take turns moving.\n\nIf a player is able to form a straight row of three pieces along one of the board's lines, he has a \"mill\" and may remove one of his opponent's pieces from the board. Players must remove any other pieces first before removing a piece from a formed mill.\n\nTo move, a player slides one of his pieces along a board line to an empty adjacent spot. If he cannot do so, he has lost the game.In one common variation, once a player is reduced to three pieces, his pieces may \"jump\" to any empty spots, not only adjacent ones. This option can be enabled in the settings.\n\nIt exists some variations of the classic board which can be choosen in the settings.";
        }
    }
}
