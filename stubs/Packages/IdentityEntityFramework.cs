// Stands in for the package Microsoft.AspNet.Identity.EntityFramework, which no registry here serves: only the
// members the library calls, on EntityFramework 6's DbContext.
using System;
using System.Data.Entity;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUser : IUser<string>
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string UserName { get; set; }
    }

    public class IdentityDbContext<TUser> : DbContext where TUser : IdentityUser
    {
        public IdentityDbContext(string nameOrConnectionString, bool throwIfV1Schema) : base(nameOrConnectionString) { }
    }

    public class UserStore<TUser> : IUserStore<TUser> where TUser : IdentityUser
    {
        public UserStore(DbContext context)
        {
            Context = context;
        }

        public DbContext Context { get; }
    }
}
