// Stands in for the package Microsoft.AspNet.Identity.Owin, which no registry here serves: only the members the
// library calls, and the Set by which the OWIN host hands objects to a request's context.
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.DataProtection;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity.Owin
{
    public class IdentityFactoryOptions<T>
    {
        public IDataProtectionProvider DataProtectionProvider { get; set; }
    }

    public class DataProtectorTokenProvider<TUser> : IUserTokenProvider<TUser, string>
    {
        public DataProtectorTokenProvider(IDataProtector protector)
        {
            Protector = protector;
        }

        public IDataProtector Protector { get; }
    }

    public class SignInManager<TUser, TKey> where TUser : class, IUser<TKey>
    {
        /// <summary>
        /// The authentication manager is dropped here, whereas the library's SignInManager keeps it
        /// as AuthenticationManager for signing users in and out.
        /// </summary>
        public SignInManager(UserManager<TUser, TKey> userManager, IAuthenticationManager authenticationManager)
        {
            UserManager = userManager;
        }

        public UserManager<TUser, TKey> UserManager { get; set; }

        public virtual Task<ClaimsIdentity> CreateUserIdentityAsync(TUser user)
        {
            return UserManager.CreateIdentityAsync(user, DefaultAuthenticationTypes.ApplicationCookie);
        }
    }

    public static class OwinContextExtensions
    {
        private static string Key<T>() => "AspNet.Identity.Owin:" + typeof(T).AssemblyQualifiedName;

        public static IOwinContext Set<T>(this IOwinContext context, T value) => context.Set(Key<T>(), value);

        public static T Get<T>(this IOwinContext context) => context.Get<T>(Key<T>());

        public static TManager GetUserManager<TManager>(this IOwinContext context) => context.Get<TManager>();
    }
}
