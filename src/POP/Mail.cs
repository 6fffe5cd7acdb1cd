using System.Net.Mail;
using MELDADEX.APP.Common;

namespace MELDADEX.POP
{
    /// <summary>
    /// Sends mail through the SMTP server of the settings.
    /// </summary>
    public static class Mail
    {
        /// <summary>
        /// Sends the message with the file attached; no file is attached when the path is null.
        /// </summary>
        public static void Send(string to, string subject, string body, string attachmentPath)
        {
            using (MailMessage message = new MailMessage(AppSettings.Smtp.From, to, subject, body))
            using (SmtpClient client = new SmtpClient(AppSettings.Smtp.Host, AppSettings.Smtp.Port))
            {
                if (attachmentPath != null) message.Attachments.Add(new Attachment(attachmentPath));
                client.Send(message);
            }
        }
    }
}
