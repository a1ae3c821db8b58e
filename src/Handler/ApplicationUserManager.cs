/*
 * Configures the Identity user manager for ApplicationUser over an Entity Framework store taken
 * from the OWIN context. It sets user name and password validation, lockout, phone and email
 * two-factor providers, and a data-protection token provider when the host supplies one. Create is
 * the per-context factory that the sign-in manager's factory depends on.
 */
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using System;
using Shared.Models.Authentication;

namespace Shared.Handler
{
    public class ApplicationUserManager : UserManager<ApplicationUser>
    {
        public ApplicationUserManager(IUserStore<ApplicationUser> store)
            : base(store)
        {
        }

        public static ApplicationUserManager Create(IdentityFactoryOptions<ApplicationUserManager> options, IOwinContext context)
        {
            // The store uses the ApplicationDbContext already registered in the OWIN context, so
            // that context must be created before this factory runs.
            var manager = new ApplicationUserManager(new UserStore<ApplicationUser>(context.Get<ApplicationDbContext>()));
            // Configure validation logic for usernames
            manager.UserValidator = new UserValidator<ApplicationUser>(manager)
            {
                AllowOnlyAlphanumericUserNames = false,
                RequireUniqueEmail = true
            };
            // Configure validation logic for passwords
            manager.PasswordValidator = new PasswordValidator
            {
                RequiredLength = 36,
            };

            // Configure user lockout defaults
            manager.UserLockoutEnabledByDefault = true;
            // New users have lockout enabled, so after five failed sign-in attempts the account is
            // locked for five minutes.
            manager.DefaultAccountLockoutTimeSpan = TimeSpan.FromMinutes(5);
            manager.MaxFailedAccessAttemptsBeforeLockout = 5;

            // Register two factor authentication providers. This application uses Phone and Emails as a step of receiving a code for verifying the user
            manager.RegisterTwoFactorProvider("Phone Code", new PhoneNumberTokenProvider<ApplicationUser>
            {
                MessageFormat = "Your security code is {0}"
            });
            // In both providers, {0} in the format is replaced by the generated code.
            manager.RegisterTwoFactorProvider("Email Code", new EmailTokenProvider<ApplicationUser>
            {
                Subject = "Security Code",
                BodyFormat = "Your security code is {0}"
            });
            var dataProtectionProvider = options.DataProtectionProvider;
            if (dataProtectionProvider != null)
            {
                // Tokens such as confirmation or reset tokens get a provider only when the host
                // supplies a data protection provider; the fixed purpose name means a token
                // protected under another purpose will not validate here.
                manager.UserTokenProvider = new DataProtectorTokenProvider<ApplicationUser>(dataProtectionProvider.Create("PriteTra"));
            }
            return manager;
        }
    }
}
