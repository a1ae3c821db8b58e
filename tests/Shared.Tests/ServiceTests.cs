/*
 * Runs the mail, cache and short-link helpers against local services started by TestHost. Mails
 * land in a maildir and are read back by subject, the cache is checked against the Redis server
 * directly, and short links are followed only as far as their redirect. Failures are forced by
 * overriding one setting at a time and are checked through the logged text.
 */
using Shared.Helper;
using Shared.Models;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;
using static Shared.Models.Enum;

namespace Shared.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// In a built mail body, each object's table is followed by this rule of 67 dashes between
        /// line breaks.
        /// </summary>
        static readonly string Separator = "<br>" + new string('-', 67) + "<br>";

        public ServiceTests() => TestHost.Start();

        /// <summary>
        /// Reads every delivered message in the maildir's "new" folder and keeps the one whose
        /// Subject header matches exactly. Single fails on zero or several matches, so each test
        /// puts a new Guid in its subject.
        /// </summary>
        static string Delivered(string subject) =>
            Directory.GetFiles(Path.Combine(ConfigurationManager.AppSettings["Maildir"], "new")).Select(File.ReadAllText).Single(m => m.Contains("\nSubject: " + subject + "\n"));

        /// <summary>
        /// Gives the value after "Name: " on the matching header line, or null when the header is
        /// absent.
        /// </summary>
        static string Header(string message, string name) =>
            message.Split('\n').Where(line => line.StartsWith(name + ": ")).Select(line => line.Substring(name.Length + 2)).SingleOrDefault();

        /// <summary>
        /// The body starts after the first blank line, which ends the headers.
        /// </summary>
        static string Body(string message) => message.Substring(message.IndexOf("\n\n") + 2).TrimEnd('\n');

        [Fact]
        public void CacheKeepsAValueForTheGivenMinutesUntilRemoved()
        {
            RedisProvider.InitializeRedis();
            var cache = new RedisConnectorHelper();
            // A direct server connection reads each key's remaining time to live.
            var server = ConnectionMultiplexer.Connect(ConfigurationManager.AppSettings["RedisServer"]).GetDatabase();
            // A new Guid keeps this key apart from other runs.
            var key = "payment:" + Guid.NewGuid();
            var payment = new TransactionRequest { Id = Guid.NewGuid(), Amount = 1500.25m, FullName = "Asha", Status = PaymentStatus.Created };

            cache.Set(key, payment);
            var back = cache.Get<TransactionRequest>(key);
            var defaultTimeToLive = server.KeyTimeToLive(key).Value.TotalMinutes;
            cache.Set(key, payment, 30);
            var givenTimeToLive = server.KeyTimeToLive(key).Value.TotalMinutes;
            cache.Remove(key);

            Assert.Equal(new object[] { payment.Id, 1500.25m, "Asha", PaymentStatus.Created }, new object[] { back.Id, back.Amount, back.FullName, back.Status });
            // Set without minutes leaves about five minutes to live, and Set with 30 leaves about
            // thirty. The ranges allow for time passing between the set and the read.
            Assert.InRange(defaultTimeToLive, 4.9, 5);
            Assert.InRange(givenTimeToLive, 29.9, 30);
            // After Remove, Get gives null rather than throwing.
            Assert.Null(cache.Get<TransactionRequest>(key));
        }

        [Fact]
        public void SendMailWithBuildingBodyMailsATableOfStringPropertiesPerObject()
        {
            var subject = "Alert " + Guid.NewGuid();

            // The null argument adds nothing, and each other object becomes one table.
            Assert.True(new EmailHelper().SendMailWithBuildingBody(subject, new { Name = "Asha", Note = new string('x', 120), Amount = 5m }, null, new { City = "Pune" }));

            var message = Delivered(subject);
            // With no address given, the mail goes to two fixed recipients.
            Assert.Equal("alerts@mailhost.example, support@helpdesk.example", Header(message, "To"));
            // Only string properties become rows, so the decimal is left out, and the
            // 120-character note is cut to its first 100 characters.
            Assert.Equal("<table><tr><td>Name</td><td>Asha</td></tr><tr><td>Note</td><td>" + new string('x', 100) + "</td></tr></table>" + Separator
                + "<table><tr><td>City</td><td>Pune</td></tr></table>" + Separator, Body(message));
        }

        [Fact]
        public void CustomerAndMerchantMailsGoToTheAddressWithCcAndBccSkippingEmptyEntries()
        {
            var helper = new EmailHelper();
            var customer = "Customer " + Guid.NewGuid();
            var merchant = "Merchant " + Guid.NewGuid();

            // The empty Cc entry and the null Bcc entry are skipped, and the merchant mail passes
            // no Cc list at all.
            Assert.True(helper.SendMailForCustomer(customer, "customer@shop.example", new List<string> { "", "cc@shop.example" }, new List<string> { "bcc@shop.example", null }, new { Amount = "1000" }));
            Assert.True(helper.SendMailForMerchant(merchant, "merchant@shop.example", null, new List<string> { "bcc@shop.example" }, new { Amount = "2000" }));

            var toCustomer = Delivered(customer);
            var toMerchant = Delivered(merchant);
            Assert.Equal("customer@shop.example, support@helpdesk.example", Header(toCustomer, "To"));
            // Bcc recipients are checked through X-RcptTo, the delivered message's full recipient
            // list, which runs To, then Cc, then Bcc.
            Assert.Equal("cc@shop.example", Header(toCustomer, "Cc"));
            Assert.Equal("customer@shop.example, support@helpdesk.example, cc@shop.example, bcc@shop.example", Header(toCustomer, "X-RcptTo"));
            Assert.Equal("<table><tr><td>Amount</td><td>1000</td></tr></table>" + Separator, Body(toCustomer));
            Assert.Null(Header(toMerchant, "Cc"));
            Assert.Equal("merchant@shop.example, support@helpdesk.example, bcc@shop.example", Header(toMerchant, "X-RcptTo"));
            Assert.Equal("<table><tr><td>Amount</td><td>2000</td></tr></table>" + Separator, Body(toMerchant));
        }

        [Fact]
        public void RunAsyncSendsOtherTypesToItSupportAndPgResponseSendsTheMessageText()
        {
            var helper = new EmailHelper();
            var error = "Error " + Guid.NewGuid();
            var response = "Response " + Guid.NewGuid();

            // An ApplnError mail goes to the given address and a fixed IT support recipient, and
            // its HTML body is sent as is.
            Assert.True(helper.RunAsync("<p>failed</p>", error, EmailType.ApplnError, "ops@shop.example"));
            Assert.True(helper.PGResponseSendMail(response, "customer@shop.example", null, null, 12345.5m));

            Assert.Equal("ops@shop.example, itsupport@helpdesk.example", Header(Delivered(error), "To"));
            Assert.Equal("<p>failed</p>", Body(Delivered(error)));
            Assert.Equal("customer@shop.example, support@helpdesk.example", Header(Delivered(response), "To"));
            // The payment response body is just the amount's text, with no table.
            Assert.Equal("12345.5", Body(Delivered(response)));
        }

        [Fact]
        public void MailWithNoServerListeningAWrongPasswordOrABadRecipientIsLoggedAndGivesFalse()
        {
            // Each override lasts only for its action: first a host with no mail server, then a
            // wrong password. The third call fails on a malformed recipient. All three give false
            // and log "Email exception".
            TestHost.WithSetting("SmtpHost", "127.0.0.2", () => Assert.False(new EmailHelper().RunAsync("body", "Lost " + Guid.NewGuid())));
            TestHost.WithSetting("SmtpPassword", "not the password", () => Assert.False(new EmailHelper().RunAsync("body", "Refused " + Guid.NewGuid())));
            Assert.False(new EmailHelper().RunAsync("body", "Bad " + Guid.NewGuid(), EmailType.ApplnError, "not an address"));

            Assert.Contains("Email exception", TestHost.Text);
        }

        [Fact]
        public void ShortLinkRedirectsToThePaymentPageForBothOverloads()
        {
            var shortUrl = new ShortURL { hostname = "pay.shop.example" };
            var profileId = Guid.NewGuid();
            var transactionId = Guid.NewGuid();
            // Both overloads must shorten to a link that redirects to the payment page for this
            // profile and transaction.
            var expected = $"https://pay.shop.example/MakePayment/Initiate/{profileId}/{transactionId}";

            var fromGuids = shortUrl.GenerateShortLink(profileId, transactionId).shortUrl;
            var fromStrings = shortUrl.GenerateShortLink(profileId.ToString(), transactionId.ToString()).shortUrl;

            // Redirects aren't followed, so the response is the shortener's own 302, and its
            // Location header can be checked.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
            {
                foreach (var link in new[] { fromGuids, fromStrings })
                {
                    var answer = client.GetAsync(link).Result;
                    Assert.Equal(HttpStatusCode.Redirect, answer.StatusCode);
                    Assert.Equal(expected, answer.Headers.Location.ToString());
                }
            }
        }

        [Fact]
        public void ShortLinkIsEmptyWhenTheShortenerIsDown()
        {
            string shortUrl = null;

            // Pointing the shortener setting at an address with nothing listening makes
            // GenerateShortLink return an empty link and log an error instead of throwing.
            TestHost.WithSetting("ShortUrlApi", "http://127.0.0.2:5080", () => shortUrl = new ShortURL { hostname = "pay.shop.example" }.GenerateShortLink(Guid.NewGuid(), Guid.NewGuid()).shortUrl);

            Assert.Equal("", shortUrl);
            Assert.Contains("Error", TestHost.Text);
        }
    }
}
