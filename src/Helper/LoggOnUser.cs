/*
 * Answers role and profile questions about the signed-in user from the AuthUserData object kept in
 * session under Constant.SessionKey, not from the Identity principal. Every property reads session
 * again on each call. A missing session entry, or one with an empty ProfileId, counts as not
 * logged in: role checks return false, AuthUserType returns Customer and ProfileId returns
 * Guid.Empty.
 */
using System;
using System.Web;
using Shared.Models;
using static Shared.Models.Enum;

namespace Shared.Helper
{
    public class LoggOnUser
    {
        public static bool IsAdminUser
        {
            get
            {
                return AuthUserData(UserType.Admin);
            }
        }
        public static bool IsCustomer
        {
            get
            {
                return AuthUserData(UserType.Customer);
            }
        }
        public static bool IsAgent
        {
            get
            {
                return AuthUserData(UserType.Agent);
            }
        }
        public static bool IsMerchant
        {
            get { return AuthUserData(UserType.Merchant); }
        }
        public static bool IsAccountant
        {
            get { return AuthUserData(UserType.Accountant); }
        }
        /// <summary>
        /// AuthUserDataProfile does not consult its userType argument, so this returns the profile
        /// id of whoever is logged in, whatever their type.
        /// </summary>
        public static Guid ProfileId
        {
            get
            {
                return AuthUserDataProfile(UserType.Customer);
            }
        }
        private static bool AuthUserData(UserType userType)
        {
            // The null-conditional session access makes a request without session state count as
            // anonymous, but HttpContext.Current itself must exist.
            object obj = HttpContext.Current.Session?[Constant.SessionKey];
            if (obj == null)
            {
                return false;
            }
            else
            {
                // The cast throws InvalidCastException if the session key holds an object of
                // another type.
                var item = (Models.User.AuthUserData)obj;
                if (item == null || item.ProfileId == Guid.Empty)
                    return false;
                else
                    return item.UserType == userType;
            }
        }
        /// <summary>
        /// Returns Customer when nobody is logged in, so this value alone cannot tell an anonymous
        /// visitor from a customer.
        /// </summary>
        public static UserType AuthUserType()
        {
            object obj = HttpContext.Current.Session?[Constant.SessionKey];
            if (obj == null)
            {
                return UserType.Customer;
            }
            else
            {
                var item = (Models.User.AuthUserData)obj;
                if (item == null || item.ProfileId == Guid.Empty)
                    return UserType.Customer;
                else
                    return item.UserType;
            }
        }
        private static Guid AuthUserDataProfile(UserType userType)
        {
            object obj = HttpContext.Current.Session?[Constant.SessionKey];
            if (obj == null)
            {
                return Guid.Empty;
            }
            else
            {
                var item = (Models.User.AuthUserData)obj;
                if (item == null || item.ProfileId == Guid.Empty)
                    return Guid.Empty;
                else
                    return item.ProfileId;
            }
        }
    }
}
