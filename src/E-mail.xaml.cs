using System.Windows;
using System.Windows.Controls;
using System.Net.Mail;
using System.Net;


namespace GlassNotes
{
    /// <summary>
    /// Interaction logic for E_mail.xaml
    /// </summary>
    public partial class E_mail : Window
    {
        /// <summary>
        /// Kept as a field but never sent; the button handler builds its own message.
        /// </summary>
        System.Net.Mail.MailMessage msg = new System.Net.Mail.MailMessage();

        public E_mail()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GlassLib.Dwm.Glass[this].Enabled = true;
            //"-1" lets the glass extend to entire form, regardless of borders
            GlassLib.Dwm.Glass[this].Margins = new Thickness(-1);
        }

        private void SendE_Click(object sender, RoutedEventArgs e)
        {
            //mail host stuff goes right here
            SmtpClient sc = new SmtpClient(Properties.Settings.Default.SmtpHost, Properties.Settings.Default.SmtpPort);
            sc.DeliveryMethod = SmtpDeliveryMethod.Network;
            // Port 587 requires the connection to be upgraded to TLS before the credentials are
            // sent, and EnableSsl turns that on.
            sc.EnableSsl = true;

            NetworkCredential nc = new NetworkCredential(Properties.Settings.Default.ReportAddress, Properties.Settings.Default.SmtpPassword);

            sc.Credentials = nc;

            // Sender and recipient are the same address, so every report lands in the mailbox
            // these credentials sign in to.
            MailMessage msg = new MailMessage(Properties.Settings.Default.ReportAddress, Properties.Settings.Default.ReportAddress);

            msg.Subject = SubjectBox.Text;
            msg.Body = BodyBox.Text;

            try
            {
                sc.Send(msg);
            }
            catch (SmtpException ex)
            {
                // No network or a refused login: the window stays open, so the report can be sent again.
                MessageBox.Show(ex.Message, "Bug Report", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            finally
            {
                msg.Dispose();
                sc.Dispose();
            }

            // Send blocks until the server accepts the message, so the window closes only after
            // the hand-off.
            this.Close();

        }

        private void CancelE_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        
    }
}
