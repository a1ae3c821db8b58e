/*
 * Round-off rules and the containers that carry them. RoundOffList turns JSON text assigned to its
 * write-only DayRoundOff and MonthRoundOff properties into RoundOff entries. Each entry is tagged
 * with the matching period, and all of them collect in one ListRoundOff. RoundUserData pairs such
 * a list with user base details, a response status and an error message. RoundOffCardCombo nests
 * card combinations under minimum amounts.
 */
using System;
using System.Collections.Generic;

namespace Shared.Models
{
    public class RoundOff
    {
        public Guid ProfileId { get; set; }
        public string DayRoundOff { get; set; }
        public string MonthRoundOff { get; set; }
        public decimal MinAmount { get; set; }
        public decimal RoundOffTo { get; set; }
        public Enum.RoundOff RoundOffFor { get; set; }
    }


    /// <summary>
    /// The constructor starts CardCombos empty, so callers can add to it without a null check;
    /// CardCombo does the same for CardCombinations.
    /// </summary>
    public class RoundOffCardCombo
    {
        public RoundOffCardCombo()
        {
            CardCombos = new List<CardCombo>();
        }

        public List<CardCombo> CardCombos { get; set; }
    }

    public class CardCombo
    {
        public CardCombo()
        {
            CardCombinations = new List<CardCombination>();
        }
        public decimal MinAmount { get; set; }
        public List<CardCombination> CardCombinations { get; set; }
    }


    public class RoundOffList
    {
        public Guid ProfileId { get; set; }

        /// <summary>
        /// ListRoundOff must exist before either setter runs, because both setters append to it
        /// rather than replace it.
        /// </summary>
        public RoundOffList()
        {
            ListRoundOff = new List<RoundOff>();
        }

        public List<RoundOff> ListRoundOff { get; set; }
        /// <summary>
        /// Setter only: the value must be a JSON array of RoundOff objects. For example,
        /// [{"MinAmount":100,"RoundOffTo":10}] appends one entry with MinAmount 100, RoundOffTo 10
        /// and RoundOffFor Day, and "[]" appends nothing.
        /// </summary>
        public string DayRoundOff
        {
            set
            {
                var roundOffDays = ConvertStringToObject(value);
                // Any RoundOffFor given in the JSON is overwritten here, so the property used
                // decides the period.
                roundOffDays.ForEach(f => f.RoundOffFor = Enum.RoundOff.Day);
                ListRoundOff.AddRange(roundOffDays);
            }
        }

        /// <summary>
        /// Entries from both setters share ListRoundOff in assignment order, so Day then Month puts
        /// day entries first, and assigning the same property twice appends both batches.
        /// </summary>
        public string MonthRoundOff
        {
            set
            {
                var roundOffDays = ConvertStringToObject(value);
                // Every parsed entry is tagged Month before it is appended.
                roundOffDays.ForEach(f => f.RoundOffFor = Enum.RoundOff.Month);
                ListRoundOff.AddRange(roundOffDays);
            }
        }

        /// <summary>
        /// Newtonsoft.Json maps the JSON array onto RoundOff properties by name; a missing field
        /// keeps its default, such as zero for MinAmount.
        /// </summary>
        private List<RoundOff> ConvertStringToObject(string input)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<List<RoundOff>>(input);
        }

    }

    public class RoundUserData
    {
        /// <summary>
        /// Both lists start empty, so a response with no users or rules still has collections to
        /// enumerate.
        /// </summary>
        public RoundUserData()
        {
            this.UserBaseDetails = new List<Models.UserBaseDetails>();
            ListRoundOff = new List<RoundOff>();
        }
        public List<UserBaseDetails> UserBaseDetails { get; set; }
        /// <summary>
        /// ResponseStatus
        /// </summary>
        public object ResponseStatus { get; set; }
        /// <summary>
        /// ErrorMesage
        /// </summary>
        public string ErrorMessage { get; set; }

        public List<RoundOff> ListRoundOff { get; set; }

    }
}
