/*
 * Starts the program: Main, marked STAThread as WPF requires, builds the application, points
 * StartupUri at Window1.xaml so that window opens first, and Run then blocks on the message loop
 * until the application shuts down.
 */
namespace GlassNotes {
    using System;
    using System.Windows;
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static void Main() {
            GlassNotes.App app = new GlassNotes.App();
            app.InitializeComponent();
            app.Run();
            
        }
    }
}
