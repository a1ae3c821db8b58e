/*
 * Entity Framework context for ASP.NET Identity that stores ApplicationUser accounts in the
 * database named or configured as "LoginDb".
 */
using Microsoft.AspNet.Identity.EntityFramework;

namespace Shared.Models.Authentication
{
    public class ApplicationDbContext : IdentityDbContext<ApplicationUser>
    {
        /// <summary>
        /// With throwIfV1Schema false, the base constructor does not throw when it finds an older
        /// Identity v1 schema.
        /// </summary>
        public ApplicationDbContext() : base("LoginDb", throwIfV1Schema: false)
        {
        }

        public static ApplicationDbContext Create()
        {
            return new ApplicationDbContext();
        }
    }
}
