/*
 * Models a time-off rule response as a wrapper derived from JsonModelRoot, whose Data list holds
 * the rule rows. Each row is a flat record of ids, names and date strings bound from JSON. Row
 * properties use NullValueHandling.Ignore, so JSON nulls keep the zero or empty-string defaults.
 * Two getters turn the start and end strings into display dates, and a third maps the rule id to a
 * Xamarin.Forms color. No values are validated when they arrive.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Models.CalendarPartition
{
    public class CalendarPartitionTimeOffRule : JsonModelRoot
    {
        /// <summary>
        /// Unlike the row fields, Data has no NullValueHandling setting. An explicit null for
        /// "Data" therefore replaces the empty list with null, while a missing key leaves the empty
        /// list in place. Under Newtonsoft's default object creation handling, items are added to
        /// this preinitialized list.
        /// </summary>
        [JsonProperty("Data")]
        public List<CalendarPartitionTimeOffRuleDataRoot> Data { get; set; } = new List<CalendarPartitionTimeOffRuleDataRoot>();
    }

    public class CalendarPartitionTimeOffRuleDataRoot
    {

        /// <summary>
        /// Parses StartDate with the current culture and formats it as day, abbreviated month and
        /// year. An empty or unparseable StartDate throws FormatException on every read, including
        /// when the row is serialized, because this public getter is not excluded.
        /// </summary>
        public string StartDateString => DateTime.Parse(StartDate).ToString("dd MMM yyyy");
        public string EndDateString => DateTime.Parse(EndDate).ToString("dd MMM yyyy");

        [JsonProperty("CalendarId", NullValueHandling = NullValueHandling.Ignore)]
        public int CalendarId { get; set; }

        [JsonProperty("CalendarXrefId", NullValueHandling = NullValueHandling.Ignore)]
        public int CalendarXrefId { get; set; }

        [JsonProperty("ScopeTypeId", NullValueHandling = NullValueHandling.Ignore)]
        public int ScopeTypeId { get; set; }

        [JsonProperty("ScopeId", NullValueHandling = NullValueHandling.Ignore)]
        public int ScopeId { get; set; }

        [JsonProperty("TimeOffRuleId", NullValueHandling = NullValueHandling.Ignore)]
        public int TimeOffRuleId { get; set; }


        /// <summary>
        /// Picks a display color from TimeOffRuleId. Each of the three known rule constants gets a
        /// fixed six-digit hex color. Any other id, including the 0 left when the field is missing,
        /// yields Color.Transparent instead of throwing. The case labels need those Constants
        /// members to be compile-time constants.
        /// </summary>
        public Color TimeOffRuleIdColor
        {
            get
            {
                switch (TimeOffRuleId)
                {
                    case Constants.PTO.TimeOffRules.Blackout:
                        return Color.FromHex("000000");
                    case Constants.PTO.TimeOffRules.Brownout:
                        return Color.FromHex("A05000");
                    case Constants.PTO.TimeOffRules.MinimumRequest:
                        return Color.FromHex("92019C");
                    default:
                        return Color.Transparent;
                }
            }
        }

        [JsonProperty("ResponsibleUserId", NullValueHandling = NullValueHandling.Ignore)]
        public int ResponsibleUserId { get; set; }

        [JsonProperty("IncludedCommunityGroupId", NullValueHandling = NullValueHandling.Ignore)]
        public int IncludedCommunityGroupId { get; set; }

        [JsonProperty("ExcludedCommunityGroupId", NullValueHandling = NullValueHandling.Ignore)]
        public int ExcludedCommunityGroupId { get; set; }

        [JsonProperty("ClassificationId", NullValueHandling = NullValueHandling.Ignore)]
        public int ClassificationId { get; set; }

        [JsonProperty("ScopeTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string ScopeTypeName { get; set; } = string.Empty;

        [JsonProperty("ScopeIdName", NullValueHandling = NullValueHandling.Ignore)]
        public string ScopeIdName { get; set; } = string.Empty;

        [JsonProperty("TimeOffRuleName", NullValueHandling = NullValueHandling.Ignore)]
        public string TimeOffRuleName { get; set; } = string.Empty;

        [JsonProperty("EditPageUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string EditPageUrl { get; set; } = string.Empty;

        [JsonProperty("TimeOffRuleIcon", NullValueHandling = NullValueHandling.Ignore)]
        public string TimeOffRuleIcon { get; set; } = string.Empty;

        [JsonProperty("ApprovalText", NullValueHandling = NullValueHandling.Ignore)]
        public string ApprovalText { get; set; } = string.Empty;

        [JsonProperty("DenialText", NullValueHandling = NullValueHandling.Ignore)]
        public string DenialText { get; set; } = string.Empty;

        [JsonProperty("ResponsibleUserName", NullValueHandling = NullValueHandling.Ignore)]
        public string ResponsibleUserName { get; set; } = string.Empty;

        [JsonProperty("IncludedCommunityGroupName", NullValueHandling = NullValueHandling.Ignore)]
        public string IncludedCommunityGroupName { get; set; } = string.Empty;

        [JsonProperty("ExcludedCommunityGroupName", NullValueHandling = NullValueHandling.Ignore)]
        public string ExcludedCommunityGroupName { get; set; } = string.Empty;

        [JsonProperty("Parameters", NullValueHandling = NullValueHandling.Ignore)]
        public string Parameters { get; set; } = string.Empty;

        [JsonProperty("ClassificationName", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassificationName { get; set; } = string.Empty;

        [JsonProperty("ClassificationDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string ClassificationDescription { get; set; } = string.Empty;

        /// <summary>
        /// ShrinkageType is a string here, while the partition record maps the same JSON name to an
        /// int, so values from the two models need conversion before they can be compared.
        /// </summary>
        [JsonProperty("ShrinkageType", NullValueHandling = NullValueHandling.Ignore)]
        public string ShrinkageType { get; set; } = string.Empty;

        /// <summary>
        /// Kept as raw text; StartDateString and EndDateString above parse it on each read.
        /// </summary>
        [JsonProperty("StartDate", NullValueHandling = NullValueHandling.Ignore)]
        public string StartDate { get; set; } = string.Empty;

        [JsonProperty("EndDate", NullValueHandling = NullValueHandling.Ignore)]
        public string EndDate { get; set; } = string.Empty;
    }
}
