/*
 * Agent report view model: date range and agent filters, the agent dropdown items and the report
 * rows shown for them.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Shared.Models.Report
{
    public class AgentReport
    {
        public AgentReport()
        {
            kt_datepicker_1 = string.Empty;
        }

        public string SelectedDateRange { get; set; }

        /// <summary>
        /// kt_datepicker_1 has no storage of its own and reads and writes SelectedDateRange, so
        /// both names bind to one value, and the constructor's empty string lands in
        /// SelectedDateRange.
        /// </summary>
        public string kt_datepicker_1 { get { return SelectedDateRange; } set { SelectedDateRange = value; } }

        public string SelectedAgent { get; set; }

        public List<SelectListItem> AgentsList { get; set; }
        public List<AgentsReport> ReportData { get; set; }
    }


}
