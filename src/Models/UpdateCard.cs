/*
 * Card update view model built on BaseResponse, holding card details, an Enum instance, a paid
 * transaction summary and a date range. The constructor creates all three object properties,
 * leaving only SelectedDateRange null.
 */
using System;

namespace Shared.Models
{
    public class UpdateCard : BaseResponse
    {
        public UpdateCard()
        {
            CardDetails = new CardDetails();
            Enum = new Enum();
            GetPaidTransaction = new GetPaidTransaction();
        }
        public CardDetails CardDetails { get; set; }

        public Enum Enum { get; set; }

        public GetPaidTransaction GetPaidTransaction { get; set; }

        public string SelectedDateRange { get; set; }


    }
}
