/*
 * Specialises the Identity sign-in manager for ApplicationUser. It builds claims identities
 * through the user's own generator and is created once per OWIN context from the user manager
 * already registered there, so the user manager must be registered in that context first.
 */
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Shared.Models.Authentication;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Shared.Handler
{
    public class ApplicationSignInManager : SignInManager<ApplicationUser, string>
    {
        public ApplicationSignInManager(ApplicationUserManager userManager, Microsoft.Owin.Security.IAuthenticationManager authenticationManager)
            : base(userManager, authenticationManager) { }

        public override Task<ClaimsIdentity> CreateUserIdentityAsync(ApplicationUser user)
        {
            // The cast relies on the base UserManager being the ApplicationUserManager that was
            // passed to the constructor.
            return user.GenerateUserIdentityAsync((ApplicationUserManager)UserManager);
        }

        public static ApplicationSignInManager Create(IdentityFactoryOptions<ApplicationSignInManager> options, IOwinContext context)
        {
            return new ApplicationSignInManager(context.GetUserManager<ApplicationUserManager>(), context.Authentication);
        }
    }
}
