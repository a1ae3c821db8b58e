// Stands in for the package Microsoft.AspNet.Identity.Core (namespace Microsoft.AspNet.Identity), which no
// registry here serves: only the members the library calls.
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public interface IUser<out TKey>
    {
        TKey Id { get; }
        string UserName { get; set; }
    }

    public interface IUserStore<TUser, in TKey> { }

    public interface IUserStore<TUser> : IUserStore<TUser, string> { }

    public interface IUserTokenProvider<TUser, in TKey> { }

    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
    }

    public class UserManager<TUser, TKey> where TUser : class, IUser<TKey>
    {
        public UserManager(IUserStore<TUser, TKey> store)
        {
            Store = store;
        }

        public IUserStore<TUser, TKey> Store { get; }
        public UserValidator<TUser, TKey> UserValidator { get; set; }
        public PasswordValidator PasswordValidator { get; set; }
        public bool UserLockoutEnabledByDefault { get; set; }
        public TimeSpan DefaultAccountLockoutTimeSpan { get; set; }
        public int MaxFailedAccessAttemptsBeforeLockout { get; set; }
        public IUserTokenProvider<TUser, TKey> UserTokenProvider { get; set; }
        public IDictionary<string, IUserTokenProvider<TUser, TKey>> TwoFactorProviders { get; } = new Dictionary<string, IUserTokenProvider<TUser, TKey>>();

        public void RegisterTwoFactorProvider(string twoFactorProvider, IUserTokenProvider<TUser, TKey> provider)
        {
            TwoFactorProviders[twoFactorProvider] = provider;
        }

        /// <summary>
        /// An identity of the given authentication type carrying the user's id and name.
        /// </summary>
        public Task<ClaimsIdentity> CreateIdentityAsync(TUser user, string authenticationType)
        {
            // The library's UserManager builds this through its claims identity factory, which
            // also adds an identity provider claim and, when the store supports them, the security
            // stamp, roles and user claims. Here only the id and name claims are added.
            var identity = new ClaimsIdentity(authenticationType, ClaimTypes.Name, ClaimTypes.Role);
            identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, Convert.ToString(user.Id)));
            identity.AddClaim(new Claim(ClaimTypes.Name, user.UserName));
            return Task.FromResult(identity);
        }
    }

    public class UserManager<TUser> : UserManager<TUser, string> where TUser : class, IUser<string>
    {
        public UserManager(IUserStore<TUser> store) : base(store) { }
    }

    public class UserValidator<TUser, TKey> where TUser : class, IUser<TKey>
    {
        /// <summary>
        /// The manager is ignored here, whereas the library's UserValidator keeps it and uses it to
        /// check names and unique emails.
        /// </summary>
        public UserValidator(UserManager<TUser, TKey> manager) { }

        public bool AllowOnlyAlphanumericUserNames { get; set; }
        public bool RequireUniqueEmail { get; set; }
    }

    public class UserValidator<TUser> : UserValidator<TUser, string> where TUser : class, IUser<string>
    {
        public UserValidator(UserManager<TUser, string> manager) : base(manager) { }
    }

    public class PasswordValidator
    {
        public int RequiredLength { get; set; }
    }

    public class PhoneNumberTokenProvider<TUser> : IUserTokenProvider<TUser, string>
    {
        public string MessageFormat { get; set; }
    }

    public class EmailTokenProvider<TUser> : IUserTokenProvider<TUser, string>
    {
        public string Subject { get; set; }
        public string BodyFormat { get; set; }
    }

    public static class IdentityExtensions
    {
        /// <summary>
        /// The value of the identity's user id claim, or null when it has none.
        /// </summary>
        public static string GetUserId(this IIdentity identity)
        {
            // A null identity gives null here, whereas the library's GetUserId throws
            // ArgumentNullException.
            return (identity as ClaimsIdentity)?.FindFirst(ClaimTypes.NameIdentifier)?.Value;
        }
    }
}
