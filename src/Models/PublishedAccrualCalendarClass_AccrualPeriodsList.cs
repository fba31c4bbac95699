/*
 * Reads the accrual periods of a published calendar as a list under Data. Each row gives its row
 * number, a current-period marker, a display string and a raw start date.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models
{
    public class PublishedAccrualCalendar_AccrualPeriodsList : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public List<PublishedAccrualCalendar_AccrualPeriodsListDataRoot> Data { get; set; } = new List<PublishedAccrualCalendar_AccrualPeriodsListDataRoot>();

        #endregion
    }

    public class PublishedAccrualCalendar_AccrualPeriodsListDataRoot
    {
        #region PublishedAccrualCalendar_AccrualPeriodsListDataRoot::Data Section
        [JsonProperty("RowNumber", NullValueHandling = NullValueHandling.Ignore)]
        public int RowNumber { get; set; }

        [JsonProperty("IsCurrentPeriod", NullValueHandling = NullValueHandling.Ignore)]
        public int IsCurrentPeriod { get; set; }

        [JsonProperty("AccrualPeriodStartDisplay", NullValueHandling = NullValueHandling.Ignore)]
        public string AccrualPeriodStartDisplay { get; set; } = string.Empty;

        [JsonProperty("AccrualPeriodStart", NullValueHandling = NullValueHandling.Ignore)]
        public string AccrualPeriodStart { get; set; } = string.Empty;

        public string LastUpdateString
        {
            // Formats AccrualPeriodStart as two-digit day, abbreviated month and four-digit year
            // after a culture-dependent DateTime.Parse, which throws FormatException when the
            // start is empty.
            get { return DateTime.Parse(AccrualPeriodStart).ToString("dd MMM yyyy"); }
        }
        #endregion
    }
}
