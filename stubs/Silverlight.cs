/*
 * Stand-in for the parts of Silverlight's System.Windows that the control uses: Application,
 * UserControl and the routed Loaded event. The plug-in's visual tree is not rebuilt, so
 * InitializeComponent builds nothing. Start is the host's side: it does what the plug-in does
 * when it starts an application, raising Startup and then the root visual's Loaded.
 */
using System;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class Application
    {
        /// <summary>
        /// The application made last, as the plug-in holds one application at a time.
        /// </summary>
        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;

        public System.Windows.Controls.UserControl RootVisual { get; set; }

        public Application()
        {
            Current = this;
        }

        /// <summary>
        /// Host side: raises Startup, then the Loaded event of the root visual it set.
        /// </summary>
        public void Start()
        {
            StartupEventHandler handler = Startup;
            if (handler != null)
                handler(this, new StartupEventArgs());
            if (RootVisual != null)
                RootVisual.RaiseLoaded();
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl
    {
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// The plug-in would build the control's XAML here; there is no visual tree to build.
        /// </summary>
        protected void InitializeComponent()
        {
        }

        internal void RaiseLoaded()
        {
            RoutedEventHandler handler = Loaded;
            if (handler != null)
                handler(this, new RoutedEventArgs());
        }
    }
}
