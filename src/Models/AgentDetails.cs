/*
 * Models for agents: a flat details record, a profile that adds rate slabs and a customer list,
 * and report rows with their list wrappers. AgentProfile keeps its rate slabs as JSON text in the
 * AgentBaseRate string it inherits and exposes them as a list. The report row stores its agent id
 * through ModelBase's keyed id map. The wrappers and the profile create their lists empty in the
 * constructor, so callers can add at once.
 */
using System;
using System.Collections.Generic;

namespace Shared.Models
{
    public class AgentDetails
    {
        public Guid AgentId { get; set; }
        public string CompanyName { get; set; }
        public string PAN { get; set; }
        public string GST { get; set; }
        public bool IsActive { get; set; }
        public bool IsTDSApplicable { get; set; }
        public bool IsGstApplicable { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public int zipCode { get; set; }
        public string AgentCode { get; set; }
        public string MerchantContactNumber { get; set; }
        public string MerchantEmailAddress { get; set; }
    }
    public class AgentProfile : UserProfile
    {
        public AgentProfile() : base()
        {
            CustomerList = new List<UserProfile>();
        }
        /// <summary>
        /// Each get parses AgentBaseRate anew, so edits to the returned list are lost unless the
        /// list is assigned back. Null or empty text gives an empty list, not null.
        /// </summary>
        public List<AgentRateSlab> AgentRateSlab { get { if (string.IsNullOrEmpty(this.AgentBaseRate)) return new List<AgentRateSlab>();return Newtonsoft.Json.JsonConvert.DeserializeObject<List<AgentRateSlab>> (this.AgentBaseRate); } set { this.AgentBaseRate = Newtonsoft.Json.JsonConvert.SerializeObject(value); } }
        public int CustomerCount { get; set; }
        public List<UserProfile> CustomerList { get; set; }
    }
    public class ListAgents : ModelBase
    {
        public ListAgents() : base()
        {
            AgentList = new List<AgentProfile>();
        }
        public List<AgentProfile> AgentList { get; set; }
    }
    public class AgentsReport : ModelBase
    {
        /// <summary>
        /// Kept in ModelBase's id map under the key AgentId. Reads Guid.Empty until a non-empty
        /// Guid is set.
        /// </summary>
        public Guid AgentId { get { return GetId(nameof(AgentId)); } set { SetId(nameof(AgentId), value); } }
        public string AgentName { get; set; }
        public Enum.CardBrand CardBrand { get; set; }
        public Enum.CardType CardType { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal ComissionTotal { get; set; }
        public Enum.PaymentStatus Status { get; set; }
    }
    public class ListAgentsReport : ModelBase
    {
        public ListAgentsReport() : base()
        {
            AgentList = new List<AgentsReport>();
        }
        public List<AgentsReport> AgentList { get; set; }
    }
}
