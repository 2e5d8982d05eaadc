// Stand-in for the Extended WPF Toolkit's ColorPicker, which no registry here serves: a button showing the
// selected colour that opens red, green and blue sliders. It holds only the members the windows use.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Xceed.Wpf.Toolkit
{
    public class ColorPicker : UserControl
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            "SelectedColor", typeof(Color?), typeof(ColorPicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedColorChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color?>), typeof(ColorPicker));

        private readonly Rectangle _swatch = new Rectangle { Width = 40, Height = 16 };
        private readonly Slider[] _channels = new Slider[3];
        private bool _showingColor;

        public ColorPicker()
        {
            var button = new Button { Content = _swatch, Padding = new Thickness(2) };
            var sliders = new StackPanel { Width = 200, Margin = new Thickness(6) };
            string[] captions = { "Red", "Green", "Blue" };
            for (var i = 0; i < _channels.Length; i++)
            {
                _channels[i] = new Slider { Maximum = 255, IsSnapToTickEnabled = true, TickFrequency = 1 };
                _channels[i].ValueChanged += Channel_ValueChanged;
                sliders.Children.Add(new TextBlock { Text = captions[i] });
                sliders.Children.Add(_channels[i]);
            }
            var panel = new Border { Child = sliders, BorderThickness = new Thickness(1) };
            panel.SetBinding(Border.BackgroundProperty, new Binding("Background") { Source = this });
            panel.SetBinding(Border.BorderBrushProperty, new Binding("BorderBrush") { Source = this });
            var popup = new Popup { Child = panel, PlacementTarget = button, StaysOpen = false };
            button.Click += (sender, e) => popup.IsOpen = true;
            Content = new Grid { Children = { button, popup } };
            ShowColor();
        }

        public Color? SelectedColor
        {
            get { return (Color?)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ColorPicker)d;
            picker.ShowColor();
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color?>((Color?)e.OldValue, (Color?)e.NewValue, SelectedColorChangedEvent));
        }

        private void ShowColor()
        {
            var color = SelectedColor ?? Colors.Transparent;
            _swatch.Fill = new SolidColorBrush(color);
            _showingColor = true;
            _channels[0].Value = color.R;
            _channels[1].Value = color.G;
            _channels[2].Value = color.B;
            _showingColor = false;
        }

        private void Channel_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_showingColor) return;
            // Sliders build an opaque colour from red, green and blue alone, so any alpha in
            // SelectedColor is lost once a slider moves. The toolkit's ColorPicker also offers
            // standard colours, and with UsingAlphaChannel it has an alpha channel in its advanced
            // mode.
            SelectedColor = Color.FromRgb((byte)_channels[0].Value, (byte)_channels[1].Value, (byte)_channels[2].Value);
        }
    }
}
