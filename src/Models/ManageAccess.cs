/*
 * Access rows that pair a profile with its user type and a manage flag, plus a user-to-role link
 * kept as string ids.
 */
using System;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class ManageAccess : ModelBase
    {
        /// <summary>
        /// Kept in ModelBase's id map; reads Guid.Empty until set.
        /// </summary>
        public Guid ProfileId { get { return GetId(nameof(ProfileId)); } set { SetId(nameof(ProfileId), value); } }
        public string CustomerName { get; set; }
        public string MobileNo { get; set; }
        public UserType UserType { get; set; }
        public bool Manage { get; set; }
        public string EmailAddress { get; set; }
    }
    public class MngmtUserRole : ModelBase
    {
        public string UserId { get; set; }
        public string RoleId { get; set; }
    }
}
