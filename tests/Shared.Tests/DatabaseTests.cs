/*
 * Runs the library's data access against live databases named by the connection strings PaymentDb,
 * AuditTrial and LoginDb. The static constructor creates the tables and functions the tests call.
 * Each test saves its rows under a fresh Guid name or session, so rows left by other tests or
 * earlier runs can't match its queries. Several tests read TestHost.Text to check that a database
 * error the library handled still shows up there.
 */
using Dapper;
using Shared.DbCalls;
using Shared.Helper;
using Shared.Models;
using Shared.Models.Handlers;
using Shared.Models.User;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Xunit;
using static Shared.Models.Enum;

namespace Shared.Tests
{
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// Each statement can run again safely, because tables use if not exists and functions use
        /// create or replace. PGAuditTrial is not created here and has to exist in the AuditTrial
        /// database already.
        /// </summary>
        static DatabaseTests()
        {
            Sql("PaymentDb", @"
                create table if not exists test_payment (Id uuid primary key, Amount numeric, Status int, FullName text, RequestedOn timestamp);
                create or replace function test_save_payment(p_id uuid, p_amount numeric, p_status int, p_name text, p_on timestamp)
                returns table (Id uuid, Amount numeric) language sql as $$
                    insert into test_payment values (p_id, p_amount, p_status, p_name, p_on)
                    on conflict (Id) do update set Amount = excluded.Amount returning Id, Amount $$;
                create or replace function test_payments(p_name text) returns setof test_payment language sql as $$
                    select * from test_payment where FullName = p_name order by Amount $$;
                create or replace function test_refuse() returns int language plpgsql as $$
                    begin raise exception 'payment refused'; end $$;");
            Sql("AuditTrial", @"
                create or replace function test_audit_rows(p_session text) returns setof PGAuditTrial language sql as $$
                    select * from PGAuditTrial where SessionID = p_session $$;");
            Sql("LoginDb", @"
                create table if not exists test_login (ProfileId uuid primary key, Name text, UserType int);
                create or replace function test_add_login(p_id uuid, p_name text, p_type int) returns void language sql as $$
                    insert into test_login values (p_id, p_name, p_type) $$;
                create or replace function test_logins(p_name text) returns setof test_login language sql as $$
                    select * from test_login where Name = p_name $$;");
        }

        public DatabaseTests() => TestHost.Start();

        /// <summary>
        /// xUnit makes and disposes one instance per test, so resetting IsLive here keeps a test
        /// that switched it on from affecting the next one.
        /// </summary>
        public void Dispose() => Environments.IsLive = false;

        static void Sql(string name, string text)
        {
            using (var connection = new SqlConnection(ConfigurationManager.ConnectionStrings[name].ConnectionString))
                connection.Execute(text);
        }

        static DynamicParameters Parameters(object values) => new DynamicParameters(values);

        /// <summary>
        /// Returns the saved payment so callers can compare it with what comes back. The status is
        /// passed as its int value because the column is int.
        /// </summary>
        static TransactionRequest SavePayment(string name, decimal amount)
        {
            var payment = new TransactionRequest { Id = Guid.NewGuid(), Amount = amount, Status = PaymentStatus.Paid, FullName = name, RequestedOn = new DateTime(2026, 12, 1, 9, 30, 15) };
            new BaseRepository("PaymentDb").InsertOrUpdateSP("test_save_payment", Parameters(new { p_id = payment.Id, p_amount = payment.Amount, p_status = (int)payment.Status, p_name = name, p_on = payment.RequestedOn }));
            return payment;
        }

        static List<AuditTB> AuditRows(string session) =>
            new BaseRepository("AuditTrial").ExecuteWithListOuput<AuditTB, List<AuditTB>>("test_audit_rows", Parameters(new { p_session = session }));

        [Fact]
        public void InsertAuditTrailStoresTheEncryptedRowWhenLive()
        {
            Environments.IsLive = true;
            var audit = new AuditTB { UserID = "user-7", SessionID = Guid.NewGuid().ToString(), IPAddress = "10.0.0.7", PageAccessed = "/Pay/Initiate", RequestedOn = new DateTime(2026, 12, 14, 22, 5, 7, 123), ControllerName = "Pay", ActionName = "Initiate", Headers = "Host: pay.example", BodyData = "amount=1000", ThreatScore = 3 };
            var culture = CultureInfo.CurrentCulture;
            // The insert runs under a culture with its own date and decimal formats, so the
            // RequestedOn check below, milliseconds included, catches any culture-dependent
            // formatting on the way to the database.
            CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
            try { new AuditTrial(new EncryptDecrypt()).InsertAuditTrail(audit); }
            finally { CultureInfo.CurrentCulture = culture; }

            var row = Assert.Single(AuditRows(audit.SessionID));
            Assert.Equal(new[] { "user-7", "10.0.0.7", "/Pay/Initiate", "Pay", "Initiate" }, new[] { row.UserID, row.IPAddress, row.PageAccessed, row.ControllerName, row.ActionName });
            Assert.Equal(audit.RequestedOn, row.RequestedOn);
            Assert.Equal(3, row.ThreatScore);
            // Headers and BodyData are expected to be stored encrypted, differing from the input
            // yet decrypting with "log" back to it.
            Assert.NotEqual(audit.Headers, row.Headers);
            Assert.Equal(audit.Headers, new EncryptDecrypt().Decrypt<string>("log", row.Headers));
            Assert.Equal(audit.BodyData, new EncryptDecrypt().Decrypt<string>("log", row.BodyData));
        }

        [Fact]
        public void InsertAuditTrailWritesNothingWhenNotLiveAndSwallowsADatabaseError()
        {
            var session = Guid.NewGuid().ToString();
            new AuditTrial(new EncryptDecrypt()).InsertAuditTrail(new AuditTB { SessionID = session, RequestedOn = DateTime.Now });
            Assert.Empty(AuditRows(session));

            Environments.IsLive = true;
            // PostgreSQL text can't hold a NUL character, so this insert fails in the database.
            // InsertAuditTrail is expected not to throw and to store nothing.
            new AuditTrial(new EncryptDecrypt()).InsertAuditTrail(new AuditTB { UserID = "nul\0char", SessionID = session, RequestedOn = DateTime.Now });
            Assert.Empty(AuditRows(session));
            Assert.Contains("SqlException", TestHost.Text);
        }

        [Fact]
        public void ExecuteSpMapsTheFirstRowAndRethrowsADatabaseError()
        {
            var name = Guid.NewGuid().ToString();
            // With one saved row, the mapped result has to bring back every field, including the
            // status stored as int and the timestamp.
            var saved = SavePayment(name, 1234.56m);

            var payment = new BaseRepository("PaymentDb").ExecuteSp<TransactionRequest>("test_payments", Parameters(new { p_name = name }));

            Assert.Equal(saved.Id, payment.Id);
            Assert.Equal(1234.56m, payment.Amount);
            Assert.Equal(PaymentStatus.Paid, payment.Status);
            Assert.Equal(name, payment.FullName);
            Assert.Equal(saved.RequestedOn, payment.RequestedOn);
            var error = Assert.Throws<SqlException>(() => new BaseRepository("PaymentDb").ExecuteSp<int>("test_refuse", null));
            Assert.Contains("payment refused", error.Message);
        }

        [Fact]
        public void ListAndSingleOutputsGiveTheirRowsAndDefaultOnError()
        {
            var name = Guid.NewGuid().ToString();
            // The rows are saved out of amount order. Because test_payments orders by Amount, the
            // list is expected as 10, 20 and the single output as its first row, 10.
            SavePayment(name, 20m);
            SavePayment(name, 10m);
            var repository = new BaseRepository("PaymentDb");

            var all = repository.ExecuteWithListOuput<TransactionRequest, List<TransactionRequest>>("test_payments", Parameters(new { p_name = name }));
            var first = repository.ExecuteWithSingleOuput<TransactionRequest>("test_payments", Parameters(new { p_name = name }));

            Assert.Equal(new[] { 10m, 20m }, all.Select(p => p.Amount));
            Assert.Equal(10m, first.Amount);
            // On a database error both methods are expected to give null instead of throwing.
            Assert.Null(repository.ExecuteWithListOuput<TransactionRequest, List<TransactionRequest>>("test_refuse", null));
            Assert.Null(repository.ExecuteWithSingleOuput<TransactionRequest>("test_refuse", null));
            Assert.Contains("payment refused", TestHost.Text);
        }

        [Fact]
        public void InsertOrUpdateSpGivesDynamicRowsAndExecuteAsQueryRunsASelect()
        {
            var saved = SavePayment(Guid.NewGuid().ToString(), 50m);

            // The upsert hits the existing Id, so only Amount changes, to 75.5, and the returned
            // row holds Id and the new Amount.
            var rows = new BaseRepository("PaymentDb").InsertOrUpdateSP<IEnumerable<dynamic>>("test_save_payment", Parameters(new { p_id = saved.Id, p_amount = 75.5m, p_status = 20, p_name = saved.FullName, p_on = saved.RequestedOn }));
            var selected = new BaseRepository("PaymentDb").ExecuteAsQuery<object>("select Amount from test_payment where Amount = 75.5");

            // The keys are lower case because PostgreSQL folds the unquoted column names in
            // test_save_payment's result.
            Assert.Equal(75.5m, ((IDictionary<string, object>)rows.Single())["amount"]);
            // Contains rather than Single, since test_payment keeps rows from earlier runs that
            // may also hold 75.5.
            Assert.Contains(((IEnumerable<object>)selected).Cast<IDictionary<string, object>>(), row => (decimal)row["amount"] == 75.5m);
            Assert.Throws<SqlException>(() => new BaseRepository("PaymentDb").InsertOrUpdateSP("test_refuse", null));
        }

        [Fact]
        public void UserMngmtCallsWriteAndReadTheLoginDatabase()
        {
            // The repository is built with PaymentDb, yet test_add_login and test_logins exist
            // only in LoginDb. These calls succeeding shows that the UserMngmt methods use the
            // login database whatever name the repository got.
            var repository = new BaseRepository("PaymentDb");
            var name = Guid.NewGuid().ToString();
            var profileId = Guid.NewGuid();

            repository.InsertOrUpdateSPUserMngmt("test_add_login", Parameters(new { p_id = profileId, p_name = name, p_type = (int)UserType.Agent }));
            // Repeating the ProfileId breaks test_login's primary key, so this second insert is
            // expected to throw.
            Assert.Throws<SqlException>(() => repository.InsertOrUpdateSPUserMngmt("test_add_login", Parameters(new { p_id = profileId, p_name = name, p_type = 0 })));
            var logins = repository.ExecuteWithListOuputUserMngmt<AuthUserData, List<AuthUserData>>("test_logins", Parameters(new { p_name = name }));

            var login = Assert.Single(logins);
            Assert.Equal(profileId, login.ProfileId);
            Assert.Equal(UserType.Agent, login.UserType);
            Assert.Contains("SqlException", TestHost.Text);
        }
    }
}
