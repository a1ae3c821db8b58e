/*
 * User profile and related records. UserProfile extends ModelBase with contact fields, activation
 * and role codes and agent details, and stores its AgentId through ModelBase's GetId and SetId
 * under the key "AgentId". UserProofDetails ties an identity proof to a profile through
 * UserProfileId, the same way. UserBaseDetails is a short id, agent and name record. The List
 * wrappers carry collections of profiles and proofs.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Shared.Models
{
    /// <summary>
    /// Stores user profile related details.
    /// </summary>
    public class UserProfile : ModelBase
    {
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MobileNumber { get; set; }
        public string WhatsappNumber { get; set; }

        #region ADD New Fields
        public string Location { get; set; }

        /// <summary>
        /// IsActivated and UserRole are stored as ints here, not enums.
        /// </summary>
        public int IsActivated { get; set; }

        public int UserRole { get; set; }

        public string AgentName { get; set; }

        public bool IsAgentUser { get; set; }

        /// <summary>
        /// AgentId in which he wants to register
        /// </summary>
        public Guid AgentId { get { return GetId("AgentId"); } set { SetId("AgentId", value); } }

        public string AgentBaseRate { get; set; }

        public string ReferedBy { get; set; }

        public string VendorName { get; set; }

        /// <summary>
        /// SelectListItem entries feed an MVC dropdown of agents; nothing here fills them.
        /// </summary>
        public List<SelectListItem> AgentsList { get; set; }
        #endregion
    }

    public class ListUserProfile : ModelBase
    {
        /// <summary>
        /// No constructor creates this list, so it is null until assigned, unlike the wrappers in
        /// the other model files.
        /// </summary>
        public List<UserProfile> listUserProfile { get; set; }
    }

    public class UserBaseDetails : ModelBase
    {
        /// <summary>
        /// Id is read and written through ModelBase under the key "Id"; UserProofDetails uses the
        /// same key for its own Id.
        /// </summary>
        public Guid Id { get { return GetId("Id"); } set { SetId("Id", value); } }

        public string Agent { get; set; }

        public string FullName { get; set; }
    }

    public class UserProofDetails : ModelBase
    {
        public Guid Id { get { return GetId("Id"); } set { SetId("Id", value); } }
        /// <summary>
        /// UserProfileId links this proof to its profile, stored under its own GetId key next to
        /// Id.
        /// </summary>
        public Guid UserProfileId { get { return GetId("UserProfileId"); } set { SetId("UserProfileId", value); } }
        public string FullNameInProof { get; set; }
        public Enum.ProofType Prooftype { get; set; }
        public string FrontSidePicture { get; set; }
        public string BackSidePicture { get; set; }

        /// <summary>
        /// isApproved is an int code rather than a bool.
        /// </summary>
        public int isApproved { get; set; }
    }

    public class ListUserProofDetails : ModelBase
    {
        /// <summary>
        /// Like listUserProfile, this list is not created by a constructor and starts null.
        /// </summary>
        public List<UserProofDetails> listUserProofDetails { get; set; }
    }
}
