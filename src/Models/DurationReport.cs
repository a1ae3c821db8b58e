/*
 * Totals grouped by sale channel and payment status, collected for today, the current month and
 * the previous month. TransactionReport starts each period with an empty list so rows can be added
 * at once.
 */
using System;
using System.Collections.Generic;
using Dapper;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class DurationReport
    {
        public SoldBy payvia { get; set; }
        public PaymentStatus status { get; set; }
        public decimal TotalAmount { get; set; }
    }
    public class TransactionReport
    {
        public TransactionReport() { Today = new List<DurationReport>(); CurrentMonth = new List<DurationReport>(); PrevMonth = new List<DurationReport>(); }
        public List<DurationReport> Today { get; set; }
        public List<DurationReport> CurrentMonth { get; set; }
        public List<DurationReport> PrevMonth { get; set; }
    }
}
