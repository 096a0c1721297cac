/*
 * Fills the page's text blocks once, at construction, from the shared Statistics: first the six
 * counts, then the red and the yellow percentages. Later changes to the counters appear only on a
 * newly created page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using NineMens7.Game;

namespace NineMens7.gui
{
    public partial class StatisticsPage : PhoneApplicationPage
    {
        public StatisticsPage()
        {
            InitializeComponent();
            Statistics stats = Statistics.statistics;
            fPl.Text = stats.fPl;
            sPl.Text = stats.sPl;
            hPl.Text = stats.hPl;
            nPl.Text = stats.nPl;
            ePl.Text = stats.ePl;
            tPl.Text = stats.tPl;

            // These strings arrive already formatted, showing "0%" for any prefix whose count is
            // zero.
            fRed.Text = stats.fRed;
            sRed.Text = stats.sRed;
            hRed.Text = stats.hRed;
            nRed.Text = stats.nRed;
            eRed.Text = stats.eRed;
            tRed.Text = stats.tRed;

            fYe.Text = stats.fYe;
            sYe.Text = stats.sYe;
            hYe.Text = stats.hYe;
            nYe.Text = stats.nYe;
            eYe.Text = stats.eYe;
            tYe.Text = stats.tYe;
        }
    }
}
