/*
 * Holds one calendar partition record as read by Newtonsoft.Json. Raw wire fields sit next to
 * read-only properties that reformat the date fields for display. Every mapped property uses
 * NullValueHandling.Ignore, so a JSON null leaves the initializer value in place: false, 0 or an
 * empty string. The five date fields are kept as strings and are only parsed inside the *String
 * getters, on every read. Those getters therefore need the matching raw field to hold a parseable
 * date first.
 */
using Newtonsoft.Json;
using System;

namespace QUAVILIO.Products.Mobile.Models.CalendarPartition
{
    /// <summary>
    /// Has no base class or constructor logic; it is a property bag that the serializer or a caller
    /// fills after construction.
    /// </summary>
    public class CalendarPartitionDataRoot
    {
        /// <summary>
        /// For these non-nullable bools, Ignore makes a null in the payload get skipped instead of
        /// failing conversion, so the field stays false.
        /// </summary>
        [JsonProperty("IsDiscretionaryShrinkage", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsDiscretionaryShrinkage { get; set; }

        [JsonProperty("IsNonDiscretionaryShrinkage", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsNonDiscretionaryShrinkage { get; set; }

        [JsonProperty("IncludeBeginningBalanceAccruals", NullValueHandling = NullValueHandling.Ignore)]
        public bool IncludeBeginningBalanceAccruals { get; set; }

        [JsonProperty("IsCalendarOpenSelection", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsCalendarOpenSelection { get; set; }

        /// <summary>
        /// Parses ThruDate with DateTime.Parse under the current culture and writes it back as
        /// two-digit day, abbreviated month name and four-digit year, with the month name also
        /// taken from the current culture. If the raw text carries a UTC offset or a Z suffix,
        /// Parse converts it to local time, so the shown day can differ from the payload's. On the
        /// default empty string Parse throws FormatException. Newtonsoft serializes public getters
        /// by default, so serializing such an instance throws as well.
        /// </summary>
        public string ThruDateString => DateTime.Parse(ThruDate).ToString("dd MMM yyyy");
        /// <summary>
        /// These four getters apply the same parse-and-format to their own raw field, with the same
        /// need for present, parseable text.
        /// </summary>
        public string CreateDateString => DateTime.Parse(CreateDate).ToString("dd MMM yyyy");
        public string FromDateString => DateTime.Parse(FromDate).ToString("dd MMM yyyy");
        public string AutoCloseOpenSelectionDateString => DateTime.Parse(AutoCloseOpenSelectionDate).ToString("dd MMM yyyy");
        public string LastUpdateString => DateTime.Parse(LastUpdate).ToString("dd MMM yyyy");

        /// <summary>
        /// Integer ids and counts stay 0 when absent or null in the JSON, so here 0 cannot be told
        /// apart from a missing value.
        /// </summary>
        [JsonProperty("SelectionTypeId", NullValueHandling = NullValueHandling.Ignore)]
        public int SelectionTypeId { get; set; }

        [JsonProperty("CalendarStatusId", NullValueHandling = NullValueHandling.Ignore)]
        public int CalendarStatusId { get; set; }

        [JsonProperty("CalendarPartitionId", NullValueHandling = NullValueHandling.Ignore)]
        public int CalendarPartitionId { get; set; }

        [JsonProperty("BlockVisibility", NullValueHandling = NullValueHandling.Ignore)]
        public int BlockVisibility { get; set; }

        [JsonProperty("ResponsibleUserId", NullValueHandling = NullValueHandling.Ignore)]
        public int ResponsibleUserId { get; set; }

        [JsonProperty("RosterTemplateId", NullValueHandling = NullValueHandling.Ignore)]
        public int RosterTemplateId { get; set; }

        [JsonProperty("ParticipantsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int ParticipantsCount { get; set; }

        [JsonProperty("ClassificationsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int ClassificationsCount { get; set; }

        [JsonProperty("ShrinkageType", NullValueHandling = NullValueHandling.Ignore)]
        public int ShrinkageType { get; set; }

        [JsonProperty("IncludePriorDaysAccrual", NullValueHandling = NullValueHandling.Ignore)]
        public int IncludePriorDaysAccrual { get; set; }

        [JsonProperty("IgnoreFollowingDaysAccrual", NullValueHandling = NullValueHandling.Ignore)]
        public int IgnoreFollowingDaysAccrual { get; set; }

        [JsonProperty("ParticipantOrdinal", NullValueHandling = NullValueHandling.Ignore)]
        public int ParticipantOrdinal { get; set; }

        /// <summary>
        /// Percentages are stored as sent, with no scaling or range check in this class.
        /// </summary>
        [JsonProperty("ParticipantPercent", NullValueHandling = NullValueHandling.Ignore)]
        public double ParticipantPercent { get; set; }

        [JsonProperty("ClassificationCompletePercent", NullValueHandling = NullValueHandling.Ignore)]
        public double ClassificationCompletePercent { get; set; }

        /// <summary>
        /// Strings start empty rather than null, and Ignore keeps that when the payload sends null,
        /// so readers see null only if a caller assigns it directly.
        /// </summary>
        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; } = string.Empty;

        [JsonProperty("SelectionTypeClasspath", NullValueHandling = NullValueHandling.Ignore)]
        public string SelectionTypeClasspath { get; set; } = string.Empty;

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; } = string.Empty;

        [JsonProperty("ResponsibleUserName", NullValueHandling = NullValueHandling.Ignore)]
        public string ResponsibleUserName { get; set; } = string.Empty;

        [JsonProperty("CalendarStatusIcon", NullValueHandling = NullValueHandling.Ignore)]
        public string CalendarStatusIcon { get; set; } = string.Empty;

        [JsonProperty("CalendarStatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string CalendarStatusName { get; set; } = string.Empty;

        [JsonProperty("SelectionTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string SelectionTypeName { get; set; } = string.Empty;

        [JsonProperty("BlockVisibilityName", NullValueHandling = NullValueHandling.Ignore)]
        public string BlockVisibilityName { get; set; } = string.Empty;

        [JsonProperty("CalendarStatusDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string CalendarStatusDescription { get; set; } = string.Empty;

        /// <summary>
        /// Raw date text as received; only the matching *String getter parses it, so it must be a
        /// format DateTime.Parse accepts in the device culture.
        /// </summary>
        [JsonProperty("ThruDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ThruDate { get; set; } = string.Empty;

        [JsonProperty("CreateDate", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateDate { get; set; } = string.Empty;

        [JsonProperty("FromDate", NullValueHandling = NullValueHandling.Ignore)]
        public string FromDate { get; set; } = string.Empty;

        [JsonProperty("AutoCloseOpenSelectionDate", NullValueHandling = NullValueHandling.Ignore)]
        public string AutoCloseOpenSelectionDate { get; set; } = string.Empty;

        [JsonProperty("LastUpdate", NullValueHandling = NullValueHandling.Ignore)]
        public string LastUpdate { get; set; } = string.Empty;
    }
}
