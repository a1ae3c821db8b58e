/*
 * Sends HTML email over SMTP. The three builder methods flatten each non-null body object into an
 * HTML table of its non-null string properties, cutting each value to 100 characters and
 * separating objects with a dashed rule. They then pass the result to RunAsync. RunAsync connects
 * to the configured host on port 587 with TLS and the configured credentials, always adds one
 * extra support recipient chosen by email type, and sends synchronously. It logs any send failure
 * and returns false instead of throwing.
 */
using Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;

namespace Shared.Helper
{
    public class EmailHelper : IEmailHelper
    {
        /// <summary>
        /// The message object is sent as its ToString text, so it should already be the HTML body;
        /// a null message throws before anything is sent.
        /// </summary>
        public bool PGResponseSendMail(string subject, string ToMail, List<string> CC, List<string> BCC, Object message)
        {
            bool result = false;
            try
            {
                // Failures inside RunAsync are already caught and turned into false, so the catch
                // here only sees errors raised while preparing the text.
                result = RunAsync(message.ToString(), subject, Models.Enum.EmailType.Transaction, ToMail, CC, BCC);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// A null body object is skipped entirely, including its separator line.
        /// </summary>
        public bool SendMailForMerchant(string subject, string ToMail, List<string> CC, List<string> BCC, params object[] bodyObjects)
        {
            var htmlMessage = string.Empty;
            foreach (var item in bodyObjects)
            {
                if (item != null)
                {
                    // Only properties whose current value is a string are kept, so numbers, dates
                    // and null values are left out of the table.
                    var dix = item.ToDictionary<string>();
                    if (dix != null)
                    {
                        string sMessage = string.Empty;
                        foreach (KeyValuePair<string, string> kvp in dix)
                        {
                            var value = kvp.Value;
                            // Example: a 150-character value is cut to its first 100 characters,
                            // while a 40-character value is kept whole.
                            if (value.Length > 100)
                            {
                                value = value.Substring(0, 100);
                            }
                            sMessage += "<tr><td>" + kvp.Key + "</td><td>" + value + "</td></tr>";
                        }
                        htmlMessage += "<table>" + sMessage + "</table>";
                    }
                    htmlMessage += "<br>-------------------------------------------------------------------<br>";
                }
            }
            return RunAsync(htmlMessage, subject, Models.Enum.EmailType.Transaction, ToMail, CC, BCC);
        }

        /// <summary>
        /// Builds the body exactly as SendMailForMerchant does; only the method name differs for
        /// callers.
        /// </summary>
        public bool SendMailForCustomer(string subject, string ToMail, List<string> CC, List<string> BCC, params object[] bodyObjects)
        {
            var htmlMessage = string.Empty;
            foreach (var item in bodyObjects)
            {
                if (item != null)
                {
                    var dix = item.ToDictionary<string>();
                    if (dix != null)
                    {
                        string sMessage = string.Empty;
                        foreach (KeyValuePair<string, string> kvp in dix)
                        {
                            var value = kvp.Value;
                            if (value.Length > 100)
                            {
                                value = value.Substring(0, 100);
                            }
                            sMessage += "<tr><td>" + kvp.Key + "</td><td>" + value + "</td></tr>";
                        }
                        htmlMessage += "<table>" + sMessage + "</table>";
                    }
                    htmlMessage += "<br>-------------------------------------------------------------------<br>";
                }
            }
            return RunAsync(htmlMessage, subject, Models.Enum.EmailType.Transaction, ToMail, CC, BCC);
        }
        /// <summary>
        /// Takes no recipients from the caller: the body goes to the fixed alerts recipient plus
        /// the transaction support recipient, with no copies.
        /// </summary>
        public bool SendMailWithBuildingBody(string subject, params object[] bodyObjects)
        {
            var htmlMessage = string.Empty;
            foreach (var item in bodyObjects)
            {

                if (item != null)
                {
                    var dix = item.ToDictionary<string>();
                    if (dix != null)
                    {
                        string sMessage = string.Empty;
                        foreach (KeyValuePair<string, string> kvp in dix)
                        {
                            var value = kvp.Value;

                            if (value.Length > 100)
                            {
                                value = value.Substring(0, 100);
                            }
                            sMessage += "<tr><td>" + kvp.Key + "</td><td>" + value + "</td></tr>";
                        }
                        htmlMessage += "<table>" + sMessage + "</table>";
                    }
                    htmlMessage += "<br>-------------------------------------------------------------------<br>";
                }
            }
            return RunAsync(htmlMessage, subject, Models.Enum.EmailType.Transaction, "alerts@mailhost.example");
        }
        /// <summary>
        /// When called with defaults, To is the alerts recipient and the type is unknown, which
        /// routes the extra recipient to IT support instead of support.
        /// </summary>
        public bool RunAsync(string message, string subject, Models.Enum.EmailType emailType = Models.Enum.EmailType.unknown, string To = "alerts@mailhost.example", List<string> CCMail = null, List<string> BccMail = null)
        {
            try
            {



                // A new SMTP client is created for each message and disposed after the send; the
                // host comes from settings with a fallback default.
                using (var smtpClient = new SmtpClient(Environments.SmtpHost))
                {
                    MailMessage mailMessage = new MailMessage();
                    mailMessage.IsBodyHtml = true;
                    mailMessage.From = new MailAddress(@"monitoring@mailhost.example");
                    mailMessage.To.Add(To);

                    if (CCMail != null && CCMail.Count > 0)
                    {
                        // Null or empty entries are dropped because MailAddressCollection.Add
                        // rejects them.
                        var _CC = CCMail.Where(x => !string.IsNullOrEmpty(x));
                        foreach (var mail in _CC)
                        {
                            mailMessage.CC.Add(mail);
                        }
                    }
                    if (BccMail != null && BccMail.Count > 0)
                    {
                        var _bcc = BccMail.Where(x => !string.IsNullOrEmpty(x));

                        foreach (var mail in _bcc)
                        {
                            mailMessage.Bcc.Add(mail);
                        }
                    }

                    // Every message has two To recipients, the caller's and one chosen here:
                    // Transaction goes to support, and every other type goes to IT support.
                    if (emailType == Models.Enum.EmailType.Transaction)
                    {
                        mailMessage.To.Add("support@helpdesk.example");
                    }
                    else
                    {
                        mailMessage.To.Add("itsupport@helpdesk.example");
                    }
                    mailMessage.Subject = subject;

                    mailMessage.Body = message;
                    smtpClient.Port = 587;
                    smtpClient.Credentials = new NetworkCredential(@"monitoring@mailhost.example", Environments.SmtpPassword);
                    smtpClient.EnableSsl = true;
                    // Send blocks until the server accepts or rejects the message.
                    smtpClient.Send(mailMessage);
                }

            }
            catch (Exception ex)
            {
                // Any failure, including a malformed address, is logged and reported as false
                // rather than thrown.
                Logger.Error("Email exception", ex);
                return false;
            }
            return true;
        }
    }
}
