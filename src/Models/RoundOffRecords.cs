/*
 * Models for round-off work on agent and customer transactions. Transaction rows carry card brand
 * and type through CardBrandType. They keep agent rate slabs as JSON text, parsed on each read,
 * which gives null when the text is empty. Rows are grouped per agent, per customer or by charge
 * rate. A validated group pairs a minimum amount with the card combinations eligible for it.
 * RoundOffRecords and DateRangeRoundOffDetails are the page-level containers and create their
 * lists empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class ChargeRateGrouping
    {
        /// <summary>
        /// Keeps only the distinct entries of types, as CardCombo defines equality; a null list
        /// throws from Distinct.
        /// </summary>
        public ChargeRateGrouping(decimal rateKey, List<CardCombo> types)
        {
            this.RateKey = rateKey;
            this.cardBrandList = types.Distinct().ToList();
        }
        public decimal RateKey { get; set; }
        public List<CardCombo> cardBrandList { get; set; }
    }
    
    public class RoundOffRecords : ListUserProfile
    {
        #region Constructor
        public RoundOffRecords() : base()
        {
            AgentData = new List<RoundOffAgentRecords>();
            Individuals = new List<AgentGroupedCustomers>();
            listUserProfile = new List<UserProfile>();
        }
        #endregion
        #region Properties
        public List<RoundOffAgentRecords> AgentData { get; set; }
        public List<AgentGroupedCustomers> Individuals { get; set; }
        public string SelectedDate { get; set; }
        /// <summary>
        /// Alias for SelectedDate: both names read and write the same value.
        /// </summary>
        public string kt_datepicker_1
        {
            get { return SelectedDate; }
            set { SelectedDate = value; }
        }
        #endregion
    }

    public class RoundOffAgentRecords
    {
        /// <summary>
        /// Only ValidatedTrans is created here; ChargeRateGrouping and TranxDetails stay null until
        /// assigned.
        /// </summary>
        public RoundOffAgentRecords() : base()
        {
            ValidatedTrans = new List<ValidatedTrans>();
        }
        public Guid AgentId { get; set; }
        public string Name { get; set; }
        public List<CardCombo> ChargeRateGrouping { get; set; }
        public List<RoundOffDetails> TranxDetails { get; set; }
        public List<ValidatedTrans> ValidatedTrans { get; set; }
    }
    public class ValidatedTrans
    {
        public decimal MinAmount { get; set; }
        public List<RoundOffDetails> TranxDetails { get; set; }
        public List<CardCombination> EligibleCardCombination { get; set; }
    }
    public class RoundOffDate
    {
        public string SelectedDate { get; set; }
        public string SelectedMonth { get; set; }
        public List<RoundOffDetails> Details { get; set; }
        public List<AgentGrouped> DynDetails { get; set; }
    }
    public class AgentGroupedCustomers : CardBrandType
    {
        /// <summary>
        /// Details starts empty so rows can be added at once.
        /// </summary>
        public AgentGroupedCustomers() { Details = new List<RoundOffDetails>(); }
        public Guid Id { get; set; }
        public List<RoundOffDetails> Details { get; set; }
    }
    public class AgentGrouped
    {
        public AgentGrouped() { Customers = new List<RoundOffDetails>(); }
        public Guid AgentId { get; set; }
        public List<RoundOffDetails> Customers { get; set; }
    }
    public class RoundOffDetails : CardBrandType
    {
        public Guid ProfileId { get; set; }
        public string Name { get; set; }
        public decimal Percentage { get; set; }
        public decimal Amount { get; set; }
        public decimal CustomerPaidAmount { get; set; }
        public Guid TransactionId { get; set; }
        public decimal DayAmount { get; set; }
        /// <summary>
        /// Round-off dates are text here, while RoundOffRefundHistory holds them as DateTime.
        /// </summary>
        public string DayRoundOffOn { get; set; }
        public decimal MonthAmount { get; set; }
        public string MonthRoundOffOn { get; set; }

        public string cardRateSlab { get; set; }

        /// <summary>
        /// Parsed from cardRateSlab on each read, so edits to the returned list are kept only by
        /// assigning it back. Empty text gives null.
        /// </summary>
        public List<AgentRateSlab> RateSlabDetails
        {
            get => this.ConvertToOject<List<AgentRateSlab>>(cardRateSlab);

            set => cardRateSlab = Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Returns default(T), which is null for lists, on null or empty input instead of parsing.
        /// </summary>
        private T ConvertToOject<T>(string input)
        {
            if (!string.IsNullOrEmpty(input))
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(input);
            return default(T);
        }
    }
    public class RoundOffAgent
    {
        public Guid Id { get; set; }
        public string FullName { get; set; }
        public Guid Agent { get; set; }
        public string AgentBaseRate { get; set; }
        public string MonthRoundOff { get; set; }
        public List<AgentRateSlab> RateSlabDetails
        {
            get => this.ConvertToOject<List<AgentRateSlab>>(AgentBaseRate);

            set => AgentBaseRate = Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }
        /// <summary>
        /// Parsed from the MonthRoundOff JSON on each read; null when that text is empty.
        /// </summary>
        public List<CardCombo> MonthRoundOffDetails
        {
            get => this.ConvertToOject<List<CardCombo>>(MonthRoundOff);

            set => MonthRoundOff = Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        private T ConvertToOject<T>(string input)
        {
            if (!string.IsNullOrEmpty(input))
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(input);
            return default(T);
        }
    }
    public class DateRangeRoundOffDetails : ModelBase
    {
        public DateRangeRoundOffDetails()
            : base()
        {
            AgentDetails = new List<RoundOffAgent>();
            TranxDetails = new List<RoundOffDetails>();
        }
        public List<RoundOffAgent> AgentDetails { get; set; }
        public List<RoundOffDetails> TranxDetails { get; set; }
    }
    public class CardCombination : CardBrandType
    {
        /// <summary>
        /// Builds the same text as AgentRateSlab.CardBrandType, so CardType Commercial with
        /// CardBrand Normal gives Commercial_Normal. The property shares its name with the base
        /// class but not with its own class, which C# allows.
        /// </summary>
        public string CardBrandType
        {
            get { return string.Format("{0}_{1}", CardType.ToString(), CardBrand); }
        }
        public decimal RoundOffTo { get; set; }
    }
    /// <summary>
    /// Base for rows that need a card brand and type; both default to UnKnown (0).
    /// </summary>
    public class CardBrandType
    {
        public CardBrand CardBrand { get; set; }
        public CardType CardType { get; set; }
    }
}
