/*
 * Vendor name for a user profile, with the profile's id kept in ModelBase's id map and an update
 * date.
 */
using System;

namespace Shared.Models
{
    public class VendorDetails : ModelBase
    {
        public VendorDetails() { }
        public Guid UserProfileId { get { return GetId(nameof(UserProfileId)); } set { SetId(nameof(UserProfileId), value); } }
        public DateTime UpdatedDate { get; set; }
        public string VendorName { get; set; }
        public string CustomerName { get; set; }
    }
}
