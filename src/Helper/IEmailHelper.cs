/*
 * The contract for the mail helper. It sends mail with bodies built from objects for a general
 * recipient, a customer or a merchant. It also has a message-based RunAsync with an optional email
 * type, recipient and copy lists, and a gateway-response mail. Every method returns a bool.
 */
using static Shared.Models.Enum;
using System.Collections.Generic;

namespace Shared.Helper
{
    public interface IEmailHelper
    {
        bool SendMailWithBuildingBody(string subject, params object[] bodyObjects);
        bool SendMailForCustomer(string subject,string ToMail,List<string> CC,List<string> BCC, params  object[] bodyObjects);
        bool SendMailForMerchant(string subject, string ToMail, List<string> CC, List<string> BCC, params object[] bodyObjects);
        bool RunAsync(string message, string subject, EmailType emailType = EmailType.unknown, string To = "", List<string> CCMail = null, List<string> BccMail = null);
        bool PGResponseSendMail(string subject, string ToMail, List<string> CC, List<string> BCC, object message);
    }
}
