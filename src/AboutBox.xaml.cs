/*
 * Shows a glass-framed About window that can be dragged to move, double-clicked to maximize or
 * restore, closed with its OK button, or used to open the bug report mail window. Both this window
 * and the mail window open with ShowDialog, so each blocks its caller until it is closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Net.Mail;

namespace GlassNotes
{
    /// <summary>
    /// Interaction logic for AboutBox.xaml
    /// </summary>
    public partial class Window2 : Window
    {

        public Window2()
        {
            InitializeComponent();
        }

        private void AboutBox_Loaded(object sender, RoutedEventArgs e)
        {
            GlassLib.Dwm.Glass[this].Enabled = true;
            //"-1" lets the glass extend to entire form, regardless of borders
            GlassLib.Dwm.Glass[this].Margins = new Thickness(-1);
        }

        private void Extend_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if(WindowState == WindowState.Maximized)
                WindowState = WindowState.Normal;
            else
                WindowState = WindowState.Maximized;
        }

        private void AboutOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Extend_Grabber(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left mouse button is down,
                // so a press with another button is ignored instead of ending the program.
                DragMove();
            }
            catch (InvalidOperationException) { }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            showEmailDialog();
        }

        private void showEmailDialog()
        {
            E_mail email = new E_mail();
            email.ShowDialog();
        }
    }
}
