/*
 * Displays six colour swatches filled from public Color fields, which the caller must set before
 * the window renders.
 */
using System.Windows;
using System.Windows.Media;

namespace Fallout4ConfigTool
{
    public partial class ColorPreview
    {
        public Color HUD;
        public Color PipBoy;
        public Color Vats_Color;
        public Color Vats_Highlight;
        public Color Vats_HighlightPA;
        public Color Vats_PA;

        public ColorPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Brushes are built once, on first render, so changes to the fields after this point do
        /// not reach the swatches.
        /// </summary>
        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            HUD_Color.Fill = new SolidColorBrush(HUD);
            PipBoy_Color.Fill = new SolidColorBrush(PipBoy);
            VATS_Color.Fill = new SolidColorBrush(Vats_Color);
            VATS_Highlight.Fill = new SolidColorBrush(Vats_Highlight);
            VATS_HighlightPA.Fill = new SolidColorBrush(Vats_HighlightPA);
            VATS_PA.Fill = new SolidColorBrush(Vats_PA);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
