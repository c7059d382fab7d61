using System.Windows;

namespace KeyboardJogPanel
{
    /// <summary>
    /// The application; it opens <see cref="MainWindow"/> at start-up.
    /// </summary>
    public partial class App : Application
    {
    }
}
