/*
 * Everything loaded for one user: profile, identity proofs, bank and card details and
 * percentage-based transaction details, plus a response status and an error message. The
 * constructor creates the profile and every list, so an empty result still enumerates without null
 * checks.
 */
using System.Collections.Generic;

namespace Shared.Models
{
    public class UserData
    {
        public UserData()
        {
            this.UserProfile = new UserProfile();
            this.BankDetails = new List<Models.BankDetails>();
            this.CardDetails = new List<Models.CardDetails>();
            UserProof = new List<UserProofDetails>();
            // TransactionDetails holds PercentageDetails items, not the TransactionDetails model,
            // despite sharing that class's name.
            this.TransactionDetails = new List<Models.PercentageDetails>();
        }

        public List<UserProofDetails> UserProof { get; set; }

        public UserProfile UserProfile { get; set; }

        public List<BankDetails> BankDetails { get; set; }

        public List<CardDetails> CardDetails { get; set; }
        /// <summary>
        /// At which percentage user has transaction
        /// </summary>
        public List<PercentageDetails> TransactionDetails { get; set; }


        /// <summary>
        /// ResponseStatus
        /// </summary>
        public object ResponseStatus { get; set; }

        /// <summary>
        /// ErrorMesage
        /// </summary>
        public string ErrorMessage { get; set; }

    }

}
