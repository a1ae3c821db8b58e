/*
 * Transaction views in three shapes. TransactionComission splits one request's amount into
 * customer, base charge and commission parts. TransactionDetails is a listing row with card data
 * and the percentage applied, and keeps Status as a plain int. TransactionExcel is a flat row
 * whose properties carry DataAnnotations display names used as readable labels.
 */
using System;
using System.Linq;

namespace Shared.Models
{
    public class TransactionComission
    {
        /// <summary>
        /// Keyed by TransactionRequestId, so one breakdown belongs to one TransactionRequest.
        /// </summary>
        public Guid TransactionRequestId { get; set; }
        public decimal TranscationAmount { get; set; }
        public decimal CustomerAmount { get; set; }
        public decimal BaseChargeAmount { get; set; }
        public decimal ComissionAmount { get; set; }
    }

    public class TransactionDetails : ModelBase
    {
        public decimal Amount { get; set; }
        public DateTime RequestedOn { get; set; }
        public int Status { get; set; }
        public string IpAddress { get; set; }
        /// <summary>
        /// Percentage is a decimal value; nothing in this class derives Amount from it.
        /// </summary>
        public decimal Percentage { get; set; }
        public string CardNumber { get; set; }
        public Enum.CardBrand CardBrand { get; set; }
        public Enum.CardType Type { get; set; }
        public Guid ProfileId { get; set; }
    }

    /// <summary>
    /// Each Display name replaces the property name wherever DataAnnotations display metadata is
    /// read, for example a column header.
    /// </summary>
    public class TransactionExcel
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Customer name")]
        public string CustomerName { get; set; }

        /// <summary>
        /// The label says this column may hold an email address or a mobile number, though the
        /// property is named MobileNumber.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Customer email/mobile no")]
        public string MobileNumber { get; set; }

        /// <summary>
        /// Amount is a decimal in rupees, per its label.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(Name = "Total amount (In Rs.)")]
        public decimal Amount { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Note from merchant")]
        public string Notes { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Invoice No")]
        public string InvoiceNo { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Merchant Name")]
        public string MerchantName { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Distributor Identifier")]
        public string Distributor { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Agent")]
        public string Agent { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Customer Identifier")]
        public string CustomerIdentifier { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Product Identifier")]
        public string ProductIdentifier { get; set; }
    }
}
