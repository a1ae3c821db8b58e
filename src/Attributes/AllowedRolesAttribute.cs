/*
 * Restricts an MVC controller or action to users who hold at least one of the given UserType
 * roles. The role names are fixed once when the attribute is built, then checked against the
 * current principal on every authorization pass. A request that fails the check is logged with the
 * user's id and redirected to the unauthorized page.
 */
using Microsoft.AspNet.Identity;
using static Shared.Models.Enum;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Shared.Attributes
{

    /// <summary>
    /// Check Get Allowed Roles If Not Authenticated
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AllowedRolesAttribute : FilterAttribute, IAuthorizationFilter
    {
        private readonly string[] _allowedRoles;
        public AllowedRolesAttribute(params UserType[] allowedRoles)
        {
            // Each enum value becomes its member name, so roles stored by the identity system must
            // be named exactly like the UserType members.
            _allowedRoles = allowedRoles.Select(f => f.ToString()).ToArray();
        }

        public void OnAuthorization(AuthorizationContext authorizationContext)
        {
            var userDetails = HttpContext.Current.User;

            // One matching role is enough; if no roles were passed the array is empty and every
            // request is refused.
            var result = _allowedRoles.Any(f => userDetails.IsInRole(f));
            if (!(result))
            {
                Helper.Logger.Error("AllowedRolesAttribute-> OnAuthorization " + userDetails.Identity.GetUserId());
                // Passing true ends the response right after the redirect, so the protected action
                // never runs.
                HttpContext.Current.Response.Redirect("~/Account/UnAuthorized", true);
            }
        }
    }
}
