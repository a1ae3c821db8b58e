/*
 * Runs the web helpers inside a hand-built ASP.NET request. Request sets HttpContext.Current with
 * a principal, a session holding UserInfo, and custom headers, and the authorization attributes,
 * Environments, Logger and LoggOnUser all read from it. Because those are static, Dispose clears
 * the current context and the live flag after each test. The identity tests instead build an OWIN
 * context holding the database and check how the user and sign-in managers are configured from it.
 */
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Microsoft.Owin.Security.DataProtection;
using Shared.Attributes;
using Shared.Extensions;
using Shared.Handler;
using Shared.Helper;
using Shared.Models.Authentication;
using Shared.Models.User;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.SessionState;
using Xunit;
using static Shared.Models.Enum;

namespace Shared.Tests
{
    public class WebTests : IDisposable
    {
        public WebTests() => TestHost.Start();

        public void Dispose()
        {
            // Without these resets the next test would see this test's request and live setting.
            HttpContext.Current = null;
            Environments.IsLive = false;
        }

        /// <summary>
        /// The request the host hands in: its user, session data and headers.
        /// </summary>
        static HttpContext Request(IPrincipal user = null, AuthUserData userInfo = null, params string[] headers)
        {
            // The worker request feeds the custom headers to the context.
            var context = new HttpContext(new Worker(headers)) { User = user };
            var session = new SessionStateItemCollection();
            session["UserInfo"] = userInfo;
            // An in-process session with a 20-minute timeout is attached, so Session["UserInfo"]
            // can be read.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("session-1", session, new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // Returns the context after making it current, so static readers see the same request.
            return HttpContext.Current = context;
        }

        /// <summary>
        /// A minimal request for the page "Pay" with an empty query, whose output goes to a
        /// discarded writer.
        /// </summary>
        class Worker : SimpleWorkerRequest
        {
            readonly string[][] headers;

            public Worker(string[] headers) : base("Pay", "", new StringWriter())
            {
                // The flat arguments pair up as name then value. Four strings give two headers,
                // and an odd last string is dropped by the integer halving.
                this.headers = Enumerable.Range(0, headers.Length / 2).Select(i => new[] { headers[2 * i], headers[2 * i + 1] }).ToArray();
            }

            /// <summary>
            /// The pairs are reported as non-standard headers, which is how Request.Headers sees
            /// them.
            /// </summary>
            public override string[][] GetUnknownRequestHeaders() => headers;
        }

        /// <summary>
        /// One role claim per role plus the user id claim, and the authentication type makes the
        /// identity count as signed in.
        /// </summary>
        static IPrincipal SignedIn(string userId, params string[] roles) =>
            new ClaimsPrincipal(new ClaimsIdentity(roles.Select(role => new Claim(ClaimTypes.Role, role)).Append(new Claim(ClaimTypes.NameIdentifier, userId)), DefaultAuthenticationTypes.ApplicationCookie));

        static AuthorizationContext Authorize(HttpContext context) => new AuthorizationContext { HttpContext = new HttpContextWrapper(context) };

        [Fact]
        public void AllowedRolesPassesAnAllowedRoleAndRedirectsAnyoneElse()
        {
            var agent = Request(SignedIn("user-20", "Agent"));
            new AllowedRolesAttribute(UserType.Admin, UserType.Agent).OnAuthorization(Authorize(agent));
            var customer = Request(SignedIn("user-21", "Customer"));
            new AllowedRolesAttribute(UserType.Admin, UserType.Agent).OnAuthorization(Authorize(customer));

            // An allowed role leaves the default 200. Any other role is redirected to the
            // unauthorized page and logged with its user id.
            Assert.Equal(200, agent.Response.StatusCode);
            Assert.Equal(302, customer.Response.StatusCode);
            Assert.Equal("/Account/UnAuthorized", customer.Response.RedirectLocation);
            Assert.Equal("AllowedRolesAttribute-> OnAuthorization user-21 ", TestHost.Text);
        }

        [Fact]
        public void AuthorizeLoggedInOnlyRedirectsAnAnonymousRequestAndPassesASignedInOne()
        {
            // A GenericIdentity with an empty name isn't authenticated.
            var anonymous = Request(new GenericPrincipal(new GenericIdentity(""), new string[0]));
            new AuthorizeLoggedInOnlyAttribute().OnAuthorization(Authorize(anonymous));
            var signedIn = Request(SignedIn("user-22"));
            new AuthorizeLoggedInOnlyAttribute().OnAuthorization(Authorize(signedIn));

            Assert.Equal("/Account/Login", anonymous.Response.RedirectLocation);
            Assert.Contains("User Not LoggedIn", TestHost.Text);
            Assert.Equal(200, signedIn.Response.StatusCode);
        }

        [Fact]
        public void EnvironmentsReadsSettingsAndLogsAMissingKey()
        {
            // The test URL is read before IsLive is set, and after that the same property gives
            // the live one.
            var testUrl = Environments.ccAvenueUrl;
            Environments.IsLive = true;

            Assert.Equal("https://test.ccavenue.example/transaction", testUrl);
            Assert.Equal("https://secure.ccavenue.example/transaction", Environments.ccAvenueUrl);
            Assert.Equal(new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff"), Environments.GetDealerId);
            // A dealer setting that isn't a Guid gives Guid.Empty.
            TestHost.WithSetting("MerchantDealer", "dealer-9", () => Assert.Equal(Guid.Empty, Environments.GetDealerId));
            Assert.Equal("site-key", Environments.RecapthaKey);
            Assert.Equal("secret-key", GoogleReCaptchaVariables.ReCaptchaSecretKey);
            // A missing key returns the given default and logs the key name.
            Assert.Equal("fallback", Environments.ReadAppSettings("NoSuchKey", "fallback"));
            Assert.Contains("AppSettings Value is Not Valid for NoSuchKey", TestHost.Text);
        }

        [Fact]
        public void RequestHeadersAndLogDataAreRead()
        {
            // The tracker id and the user IP come from these two request headers.
            Request(null, null, "trackerId", "tracker-5", "UserIp", "203.0.113.9");

            Logger.LogData("pay", "1000", "ok");

            Assert.Equal("tracker-5", Environments.GetUserTrackerId);
            Assert.Equal("203.0.113.9", Environments.GetUserIpAddress);
            // LogData joins its arguments with commas and ends with a trailing space.
            Assert.Equal("pay, 1000, ok ", TestHost.Text);
        }

        [Fact]
        public void LoggOnUserReadsTheSessionUser()
        {
            var profileId = Guid.NewGuid();
            // The session user marks this request as an agent with its profile id.
            Request(SignedIn("user-23"), new AuthUserData { Name = "Ravi", ProfileId = profileId, UserType = UserType.Agent });
            var agent = new object[] { LoggOnUser.IsAgent, LoggOnUser.IsAdminUser, LoggOnUser.ProfileId, LoggOnUser.AuthUserType() };
            Request(SignedIn("user-24"));
            var nobody = new object[] { LoggOnUser.IsAgent, LoggOnUser.IsCustomer, LoggOnUser.ProfileId, LoggOnUser.AuthUserType() };

            Assert.Equal(new object[] { true, false, profileId, UserType.Agent }, agent);
            // With no session user, the flags are false, the id is empty and the user type falls
            // back to Customer.
            Assert.Equal(new object[] { false, false, Guid.Empty, UserType.Customer }, nobody);
        }

        /// <summary>
        /// Records the purposes it is asked for and returns no protector, and only the purposes are
        /// checked.
        /// </summary>
        class DataProtectionProvider : IDataProtectionProvider
        {
            public readonly List<string> Purposes = new List<string>();
            public IDataProtector Create(params string[] purposes)
            {
                Purposes.AddRange(purposes);
                return null;
            }
        }

        /// <summary>
        /// The OWIN context as the host hands it in, holding the request's database context.
        /// </summary>
        static OwinContext Owin(ApplicationDbContext database)
        {
            // The database context is stored under its type, which is where the managers' Create
            // methods find it.
            var context = new OwinContext();
            context.Set(database);
            return context;
        }

        [Fact]
        public void ApplicationUserManagerIsConfiguredOverTheContextsDatabase()
        {
            var database = new ApplicationDbContext();
            var provider = new DataProtectionProvider();

            var manager = ApplicationUserManager.Create(new IdentityFactoryOptions<ApplicationUserManager> { DataProtectionProvider = provider }, Owin(database));

            // The store wraps the very database context held in the OWIN context.
            Assert.Same(database, ((UserStore<ApplicationUser>)manager.Store).Context);
            Assert.False(manager.UserValidator.AllowOnlyAlphanumericUserNames);
            Assert.True(manager.UserValidator.RequireUniqueEmail);
            // Passwords must be 36 characters long, five failed attempts lock an account for five
            // minutes, and new users can be locked out by default.
            Assert.Equal(36, manager.PasswordValidator.RequiredLength);
            Assert.True(manager.UserLockoutEnabledByDefault);
            Assert.Equal(5, manager.MaxFailedAccessAttemptsBeforeLockout);
            Assert.Equal(TimeSpan.FromMinutes(5), manager.DefaultAccountLockoutTimeSpan);
            Assert.Equal("Your security code is {0}", ((PhoneNumberTokenProvider<ApplicationUser>)manager.TwoFactorProviders["Phone Code"]).MessageFormat);
            var email = (EmailTokenProvider<ApplicationUser>)manager.TwoFactorProviders["Email Code"];
            Assert.Equal(new[] { "Security Code", "Your security code is {0}" }, new[] { email.Subject, email.BodyFormat });
            Assert.IsType<DataProtectorTokenProvider<ApplicationUser>>(manager.UserTokenProvider);
            // The token provider asks for the single purpose "PriteTra".
            Assert.Equal(new[] { "PriteTra" }, provider.Purposes);
            // With no data protection provider in the options, no user token provider is set.
            Assert.Null(ApplicationUserManager.Create(new IdentityFactoryOptions<ApplicationUserManager>(), Owin(database)).UserTokenProvider);
        }

        [Fact]
        public void SignInManagerCreatesTheApplicationCookieIdentityOfTheUser()
        {
            var context = Owin(ApplicationDbContext.Create());
            var manager = ApplicationUserManager.Create(new IdentityFactoryOptions<ApplicationUserManager>(), context);
            // The user manager must be in the context first, because the sign-in manager takes it
            // from there, as the Same check shows.
            context.Set(manager);
            var user = new ApplicationUser { UserName = "asha@shop.example" };

            var signIn = ApplicationSignInManager.Create(new IdentityFactoryOptions<ApplicationSignInManager>(), context);
            var identity = signIn.CreateUserIdentityAsync(user).Result;

            Assert.Same(manager, signIn.UserManager);
            // The identity is an application-cookie identity named after the user name and
            // carrying the user's id.
            Assert.Equal(DefaultAuthenticationTypes.ApplicationCookie, identity.AuthenticationType);
            Assert.Equal("asha@shop.example", identity.Name);
            Assert.Equal(user.Id, identity.GetUserId());
        }
    }
}
