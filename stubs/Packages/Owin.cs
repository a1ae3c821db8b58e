// Stands in for the packages Microsoft.Owin and Microsoft.Owin.Security, which no registry here serves: the
// request context the OWIN host hands in, keeping what is set in it by key.
using Microsoft.Owin.Security;
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IAuthenticationManager Authentication { get; }
        T Get<T>(string key);
        IOwinContext Set<T>(string key, T value);
    }

    public class OwinContext : IOwinContext
    {
        private readonly Dictionary<string, object> environment = new Dictionary<string, object>();

        public IAuthenticationManager Authentication { get; } = new AuthenticationManager();

        public T Get<T>(string key) => environment.TryGetValue(key, out var value) ? (T)value : default(T);

        public IOwinContext Set<T>(string key, T value)
        {
            environment[key] = value;
            return this;
        }

        private class AuthenticationManager : IAuthenticationManager { }
    }
}

namespace Microsoft.Owin.Security
{
    public interface IAuthenticationManager { }
}

namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtector { }

    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }
}
