/*
 * The control's start: the plug-in makes the App, and its Startup shows the Page, which finds and
 * runs the page's script blocks.
 */
using System.Windows;

namespace DLRScript
{
    public partial class App : Application
    {
        public App()
        {
            Startup += (sender, e) => RootVisual = new Page();
        }
    }
}
