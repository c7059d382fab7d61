using System.Windows;

namespace KeyboardJogPanel
{
    /// <summary>
    /// The jog panel: six jog buttons, each showing its keyboard shortcut, and a Print button
    /// that prints them as a legend.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The open main window; <see cref="PrintUtils"/> reads its <c>ButtonGrid</c> from here.
        /// </summary>
        public static MainWindow mainWindow;

        /// <summary>
        /// Builds the window and makes it the one <see cref="mainWindow"/> points to.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            mainWindow = this;
        }

        /// <summary>
        /// Opens the print dialog and prints the jog legend.
        /// </summary>
        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            new PrintUtils().RunPrintDialog();
        }
    }
}
