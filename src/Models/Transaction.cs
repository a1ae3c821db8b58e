/*
 * Two transaction models: a flat Transaction with bank, card and profile ids and an integer
 * Amount, and ManageTransaction pairing a processing record with its request.
 */
using System;

namespace Shared.Models
{
    public class Transaction : ModelBase
    {
        public Guid BankId { get; set; }

        public Guid CardId { get; set; }

        public int Amount { get; set; }

        public Guid ProfileId { get; set; }

    }

    public class ManageTransaction : ModelBase
    {
        public TransactionProcessing processing { get; set; }

        public TransactionRequest request { get; set; }
    }

}
