/*
 * Checks the computed members of the payment models: agent slab pricing on approvals, the masked
 * card number split, JSON-backed slab and round-off lists, decimal amounts in gateway status, and
 * the guards on ids, enum parsing and initials.
 */
using Newtonsoft.Json;
using Shared.Models;
using Shared.Models.HdfcPaymentGateway;
using Shared.Models.User;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Shared.Models.Enum;

namespace Shared.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Builds a 3% commercial approval whose only agent slab is Amex commercial from 500 to
        /// 5000 at rate 2, so the brand and the amount decide whether the slab applies.
        /// </summary>
        static ApprovalTransaction Approval(decimal amount, CardBrand brand) => new ApprovalTransaction
        {
            Amount = amount,
            Percentage = 3,
            CardBrand = brand,
            CardType = CardType.Commercial,
            ListAgentBaseRate = new List<AgentRateSlab> { new AgentRateSlab { CardBrand = CardBrand.Amex, CardType = CardType.Commercial, FromAmount = 500, FromTo = 5000, AgentRateSlab = 2 } },
        };

        static decimal[] Amounts(ApprovalTransaction approval)
        {
            // ApplyValues takes the approval by reference and fills its computed fields in place,
            // and the array then reads those fields.
            approval.ApplyValues(ref approval);
            return new[] { approval.AgentPercentage, approval.AgentTransferAmount, approval.TransferAmount };
        }

        [Fact]
        public void ApprovalTransactionAppliesTheAgentSlabOfTheCardWithinItsBand()
        {
            // Amex 1000 falls in the slab: agent rate 2, agent amount 1000 × 2% = 20, transfer
            // 1000 − 20 = 980. A Normal card finds no slab, so the 3% applies: 1000 − 30 = 970.
            // Amex 6000 is above the band's top, giving 6000 − 180 = 5820.
            Assert.Equal(new[] { 2m, 20m, 980m }, Amounts(Approval(1000, CardBrand.Amex)));
            Assert.Equal(new[] { 0m, 0m, 970m }, Amounts(Approval(1000, CardBrand.Normal)));
            Assert.Equal(new[] { 0m, 0m, 5820m }, Amounts(Approval(6000, CardBrand.Amex)));
        }

        [Fact]
        public void CardNumberSplitsAndJoinsAroundTheMask()
        {
            var masked = new CardDetails { CardNumber = "1234********5678" };
            var firstThenSecond = new CardDetails { CardNumber1 = "4111", CardNumber2 = "1111" };
            var secondThenFirst = new CardDetails { CardNumber2 = "1111", CardNumber1 = "4111" };

            // The number splits at the run of eight asterisks into the part before it and the part
            // after it.
            Assert.Equal(new[] { "1234", "5678" }, new[] { masked.CardNumber1, masked.CardNumber2 });
            // Setting the two parts in either order joins them back around the same mask.
            Assert.Equal("4111********1111", firstThenSecond.CardNumber);
            Assert.Equal("4111********1111", secondThenFirst.CardNumber);
            // A number with no mask leaves the second part empty.
            Assert.Equal("", new CardDetails { CardNumber = "12345678" }.CardNumber2);
        }

        [Fact]
        public void SlabListsRoundTripThroughTheirJson()
        {
            var slabs = new List<AgentRateSlab> { new AgentRateSlab { CardBrand = CardBrand.Amex, CardType = CardType.Commercial, FromAmount = 1, FromTo = 999, Charges = 1.5m, AgentRateSlab = 0.5m } };
            var combos = new List<CardCombo> { new CardCombo { MinAmount = 100, CardCombinations = { new CardCombination { CardBrand = CardBrand.Amex, CardType = CardType.Commercial, RoundOffTo = 10 } } } };
            // The card stores the slab lists and gives back the same content, with RateSlabDetails
            // typed as the base RateSlab.
            var card = new CardDetails { RateSlabDetails = slabs.Cast<RateSlab>().ToList(), AgentBaseRateDetails = slabs };
            var agent = new RoundOffAgent { RateSlabDetails = slabs, MonthRoundOffDetails = combos };

            Assert.Equal(JsonConvert.SerializeObject(slabs), JsonConvert.SerializeObject(card.AgentBaseRateDetails));
            Assert.Equal(1.5m, card.RateSlabDetails.Single().Charges);
            Assert.Equal(JsonConvert.SerializeObject(slabs), JsonConvert.SerializeObject(agent.RateSlabDetails));
            Assert.Equal(JsonConvert.SerializeObject(combos), JsonConvert.SerializeObject(agent.MonthRoundOffDetails));
            // Unset lists read as null, except an agent profile's slab list, which is empty.
            Assert.Null(new CardDetails().RateSlabDetails);
            Assert.Null(new CardDetails().AgentBaseRateDetails);
            Assert.Null(new RoundOffDetails().RateSlabDetails);
            Assert.Null(new RoundOffAgent().MonthRoundOffDetails);
            Assert.Empty(new AgentProfile().AgentRateSlab);
            // The brand-type key puts the card type before the brand, and slabs and card
            // combinations build it the same way, so the two keys are equal for the same card.
            Assert.Equal("Commercial_Amex", slabs[0].CardBrandType);
            Assert.Equal(slabs[0].CardBrandType, combos[0].CardCombinations[0].CardBrandType);
        }

        [Fact]
        public void OrderStatusKeepsThePaiseOfItsAmounts()
        {
            var status = JsonConvert.DeserializeObject<TransactionStatusResponse>("{\"Order_Status_Result\": {\"order_amt\": 21.21, \"order_gross_amt\": 21.71, \"order_fee_flat\": 0.5}}").Order_Status_Result;

            // The amounts arrive as JSON numbers and keep their two decimal places as decimals.
            Assert.Equal(new object[] { 21.21m, 21.71m, 0.5m }, new object[] { status.order_amt, status.order_gross_amt, status.order_fee_flat });
        }

        [Fact]
        public void RoundOffListTagsDayAndMonthRulesAndGroupingDropsRepeatedCombos()
        {
            var rules = new RoundOffList
            {
                DayRoundOff = "[{\"MinAmount\": 100, \"RoundOffTo\": 10}]",
                MonthRoundOff = "[{\"MinAmount\": 5000, \"RoundOffTo\": 100}, {\"MinAmount\": 9000, \"RoundOffTo\": 500}]",
            };
            var combo = new CardCombo { MinAmount = 100 };
            var combos = new List<CardCombo> { combo, combo, new CardCombo { MinAmount = 200 } };

            // The grouping is built before the source list is cleared, and its two entries
            // afterwards show it keeps its own list.
            var grouping = new ChargeRateGrouping(1.5m, combos);
            combos.Clear();

            // ListRoundOff parses day rules before month rules and tags each with the property it
            // came from.
            Assert.Equal(new[] { "Day", "Month", "Month" }, rules.ListRoundOff.Select(r => r.RoundOffFor.ToString()));
            Assert.Equal(new[] { 100m, 5000m, 9000m }, rules.ListRoundOff.Select(r => r.MinAmount));
            // The combo listed twice appears once, which leaves minimums 100 and 200 in their
            // first order.
            Assert.Equal(new[] { 100m, 200m }, grouping.cardBrandList.Select(c => c.MinAmount));
        }

        [Fact]
        public void IdsEnumsAndFirstCharFollowTheirRules()
        {
            var profileId = Guid.NewGuid();
            var card = new CardDetails { ProfileId = profileId };
            // Assigning an empty id after a real one leaves the real id in place.
            card.ProfileId = Guid.Empty;

            Assert.Equal(Guid.Empty, new CardDetails().ProfileId);
            Assert.Equal(profileId, card.ProfileId);
            // Parsing ignores case, and an unknown name throws instead of falling back.
            Assert.Equal(UserType.Agent, ConvertToEnum<UserType>("aGeNt"));
            Assert.Throws<ArgumentException>(() => ConvertToEnum<UserType>("Banker"));
            Assert.Equal('R', new AuthUserData { Name = "Ravi" }.FirstChar);
            // An empty name gives the null character rather than throwing.
            Assert.Equal('\0', new AuthUserData { Name = "" }.FirstChar);
        }
    }
}
