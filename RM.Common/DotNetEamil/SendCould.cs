/*
 * Sends an HTML mail through SMTP, reading server, port, sender, credentials and SSL flag from
 * application settings on each call. Any exception while building or sending the mail is caught
 * and reported as false, so callers learn only success or failure, never the reason.
 */
using System;
using RM.Common.DotNetConfig;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace RM.Common.DotNetEamil
{
    /// <summary>
    /// 发邮件 (SMTP). appSettings: SmtpServer, SmtpPort (默认 25), SmtpUser, SmtpPwd, SmtpFrom (默认 SmtpUser), SmtpSsl (true/false)
    /// </summary>
    public static class SendCould
    {
        /// <summary>
        /// 发送 HTML 邮件; 返回是否发出 (没配置 SmtpServer 或收件人为空时为 false)
        /// </summary>
        public static bool SendEmail(string to, string body, string subject)
        {
            string server = ConfigHelper.GetAppSettings("SmtpServer");
            // With no server configured or no recipient, the method returns false before any mail
            // object is created.
            if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(to)) return false;
            string user = ConfigHelper.GetAppSettings("SmtpUser") ?? "";
            string from = ConfigHelper.GetAppSettings("SmtpFrom");
            if (string.IsNullOrEmpty(from)) from = user;
            int port;
            // A missing or non-numeric SmtpPort falls back to 25, so "abc" or an empty value both
            // give port 25.
            if (!int.TryParse(ConfigHelper.GetAppSettings("SmtpPort"), out port)) port = 25;
            try
            {
                using (MailMessage mail = new MailMessage())
                using (SmtpClient client = new SmtpClient(server, port))
                {
                    mail.From = new MailAddress(from);
                    foreach (string addr in to.Split(',', ';'))
                        if (addr.Trim().Length > 0) mail.To.Add(addr.Trim());
                    mail.Subject = subject ?? "";
                    mail.Body = body ?? "";
                    mail.IsBodyHtml = true;
                    mail.BodyEncoding = Encoding.UTF8;
                    mail.SubjectEncoding = Encoding.UTF8;
                    // Only the text "true", in any letter case, turns SSL on; "1" or "yes" leave
                    // it off.
                    client.EnableSsl = "true".Equals(ConfigHelper.GetAppSettings("SmtpSsl"), StringComparison.OrdinalIgnoreCase);
                    // Credentials are attached only when a user is configured; otherwise the
                    // client sends without credentials set here.
                    if (user.Length > 0)
                        client.Credentials = new NetworkCredential(user, ConfigHelper.GetAppSettings("SmtpPwd") ?? "");
                    client.Send(mail);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
