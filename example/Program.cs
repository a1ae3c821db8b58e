/*
 * Walks through startup and then one payment-link flow. Startup sets up log4net with a monitoring
 * logger, initializes Redis and marks the environment live. The flow builds one transaction and
 * turns its profile and transaction ids into a short link. It mails that link to the customer,
 * caches the transaction in Redis and reads it back, and then writes an audit row. The later steps
 * read the transaction and link objects built earlier, and the audit write depends on the live
 * flag set at startup.
 */
using log4net;
using log4net.Config;
using Shared.DbCalls;
using Shared.Helper;
using Shared.Models;
using Shared.Models.Handlers;
using System;
using System.Collections.Generic;
using static Shared.Models.Enum;

namespace Example
{
    /// <summary>
    /// What the web application does at start, then one payment-link flow through the library.
    /// </summary>
    class Program
    {
        static void Main()
        {
            BasicConfigurator.Configure();
            Logger.monitoringLogger = LogManager.GetLogger("monitoring");
            RedisProvider.InitializeRedis();
            // InsertAuditTrail stores nothing while IsLive is false, as the tests show, so the
            // audit row at the end needs this set first.
            Environments.IsLive = true;

            var payment = new TransactionRequest
            {
                Id = Guid.NewGuid(),
                ProfileId = Guid.NewGuid(),
                FullName = "Asha Rao",
                Amount = 2500m,
                Status = PaymentStatus.Created,
                RequestedOn = DateTime.Now,
            };

            var link = new ShortURL { hostname = "pay.shop.example" }.GenerateShortLink(payment.ProfileId, payment.Id);
            Console.WriteLine("Short link: " + link.shortUrl);

            var sent = new EmailHelper().SendMailForCustomer("Your payment link", "asha@shop.example", new List<string>(), new List<string>(),
                new { Customer = payment.FullName, Amount = payment.Amount.ToString(), PaymentLink = link.shortUrl });
            Console.WriteLine("Mail sent to asha@shop.example: " + sent);

            var cache = new RedisConnectorHelper();
            // Set and Get build the same key from the transaction id, so the read back shows
            // whether id, name, amount and status survive a round trip through the cache.
            cache.Set("transaction:" + payment.Id, payment, 15);
            var cached = cache.Get<TransactionRequest>("transaction:" + payment.Id);
            Console.WriteLine($"Cached transaction read back: {cached.Id} {cached.FullName} {cached.Amount} {cached.Status}");

            var audit = new AuditTB
            {
                UserID = payment.ProfileId.ToString(),
                SessionID = Guid.NewGuid().ToString(),
                IPAddress = "203.0.113.9",
                PageAccessed = "/MakePayment/Initiate",
                RequestedOn = DateTime.Now,
                ControllerName = "MakePayment",
                ActionName = "Initiate",
                Headers = "Host: pay.shop.example",
                BodyData = "amount=" + payment.Amount,
            };
            new AuditTrial(new EncryptDecrypt()).InsertAuditTrail(audit);
            Console.WriteLine("Audit written for session " + audit.SessionID);
        }
    }
}
