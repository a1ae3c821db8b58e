/*
 * Lets through any authenticated user whatever their role, and sends anonymous requests to the
 * login page after logging the attempt; it reads the user from the filter context rather than from
 * HttpContext.Current.
 */
using static Shared.Models.Enum;
using System;
using System.Web;
using System.Web.Mvc;

namespace Shared.Attributes
{
    /// <summary>
    /// Check Get Allowed Roles If Not Authenticated
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AuthorizeLoggedInOnlyAttribute : FilterAttribute, IAuthorizationFilter
    {
        private readonly string[] _allowedRoles;
        public AuthorizeLoggedInOnlyAttribute()
        {
        }

        public void OnAuthorization(AuthorizationContext authorizationContext)
        {
            var result = authorizationContext.HttpContext.User.Identity.IsAuthenticated;

            if (!(result))
            {
                Helper.Logger.Error("AuthorizeLoggedInOnlyAttribute-> OnAuthorization User Not LoggedIn");
                // Passing true ends the response after the redirect, so the action is not executed
                // for anonymous users.
                HttpContext.Current.Response.Redirect("~/Account/Login", true);
            }
        }
    }
}
