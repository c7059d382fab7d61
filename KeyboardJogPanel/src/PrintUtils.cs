/*
 * Prints a snapshot of the main window's button grid. Once the user confirms the print dialog,
 * ConvertToBitmapSource renders the grid into a bitmap, which is wrapped in an Image, given a
 * layout size and sent to the printer under a fixed job title.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;



namespace KeyboardJogPanel
{
    public class PrintUtils
    {
        public PrintUtils()
        {
        }

        public void RunPrintDialog()
        {
            PrintDialog printDialog = new System.Windows.Controls.PrintDialog();

            if (printDialog.ShowDialog() == true)
            {
                // use a helper to create a bitmap copy of the visual for printing
                Image printableImage = new System.Windows.Controls.Image();
                printableImage.Source = ConvertToBitmapSource(MainWindow.mainWindow.ButtonGrid);
                // Measure and Arrange give the standalone image a layout size, since it never
                // joins a window's visual tree and PrintVisual needs a laid-out element.
                printableImage.Measure(new Size(printableImage.Source.Width, printableImage.Source.Height));
                printableImage.Arrange(new Rect(printableImage.DesiredSize));
                printDialog.PrintVisual(printableImage, "Keyboard Jogging Legend");
            }
        }

        public static BitmapSource ConvertToBitmapSource(UIElement element)
        {
            // The render size is truncated to whole pixels at 96 DPI, so 400.6 by 300.2 gives a
            // 400 by 300 bitmap.
            var target = new RenderTargetBitmap((int)(element.RenderSize.Width), (int)(element.RenderSize.Height), 96, 96, PixelFormats.Pbgra32);
            var brush = new VisualBrush(element);

            var visual = new DrawingVisual();
            var drawingContext = visual.RenderOpen();

            // Painting through a VisualBrush at the origin puts the element at the bitmap's
            // top-left corner, whatever its offset within its parent.
            drawingContext.DrawRectangle(brush, null, new Rect(new System.Windows.Point(0, 0), new System.Windows.Point(element.RenderSize.Width, element.RenderSize.Height)));

            // The context is closed before Render so the drawn rectangle is committed to the
            // visual.
            drawingContext.Close();

            target.Render(visual);
            return target;
        }

    }
}
