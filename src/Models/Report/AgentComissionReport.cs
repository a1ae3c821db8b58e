/*
 * Report form input: the commission processing day and a date range string.
 */
using System;

namespace Shared.Models.Report
{
    public class AgentComissionReport
    {
        /// <summary>
        /// Validation fails for any ComissionOn whose numeric value is outside 1 to 30, so an
        /// unselected enum left at its default of zero is rejected with this message.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Range(1, 30, ErrorMessage = "Select Proper Report")]
        public Enum.AgentComissionProcessingDay ComissionOn { get; set; }

        public string SelectedDateRange { get; set; }

    }
}
