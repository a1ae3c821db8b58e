/*
 * Signed-in user's name, email, profile id and user type, plus the name's first character for
 * display.
 */
using System;
using System.Linq;

namespace Shared.Models.User
{
    public class AuthUserData
    {
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public Guid ProfileId { get; set; }
        public Enum.UserType UserType { get; set; }

        /// <summary>
        /// Take(1).FirstOrDefault gives '\0' for an empty Name, and Name must be non-null.
        /// </summary>
        public char FirstChar { get { return Name.Take(1).FirstOrDefault(); } }
    }
}
