/*
 * Describes the JSON shape of an accrued-hours report for Newtonsoft.Json: a root object with
 * seven lists, each holding rows of one nested type, read from the keys given by JsonProperty
 * attributes. Every list starts empty and every scalar starts at 0 or an empty string, so a report
 * missing a section or field still yields usable values. Several row types also expose read-only
 * text properties that re-parse a stored date string with DateTime.Parse on every read and
 * reformat it as "dd MMM yyyy". The rows carry ClassificationId and ParticipantId values, but
 * nothing in this file joins or totals them; all figures arrive precomputed.
 */
using System;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models.CalendarPartition
{
    /// <summary>
    /// Root of the report. The row types are public nested classes, so code elsewhere refers to
    /// them as AccruedHoursReportDataRoot.ClassificationSummaryRoot and so on. The section keys
    /// here are camelCase, while most row keys are PascalCase.
    /// </summary>
    public class AccruedHoursReportDataRoot
    {
        /// <summary>
        /// The empty-list initializer means a missing key leaves an empty section that can be
        /// enumerated. These list properties have no NullValueHandling.Ignore, so an explicit JSON
        /// null for the key replaces the list with null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("reportParametersSummary")]
        public List<ReportParametersSummaryRoot> ReportParametersSummary { get; set; } = new List<ReportParametersSummaryRoot>();

        [Newtonsoft.Json.JsonProperty("classificationSummary")]
        public List<ClassificationSummaryRoot> ClassificationSummary { get; set; } = new List<ClassificationSummaryRoot>();

        [Newtonsoft.Json.JsonProperty("participantSummary")]
        public List<ParticipantSummaryRoot> ParticipantSummary { get; set; } = new List<ParticipantSummaryRoot>();

        /// <summary>
        /// Each row here carries both ParticipantId and ClassificationId plus a TransactionCount, a
        /// combination no other section has.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("participantClassificationSummary")]
        public List<ParticipantClassificationSummaryRoot> ParticipantClassificationSummary { get; set; } = new List<ParticipantClassificationSummaryRoot>();

        /// <summary>
        /// MonthlySummary and MonthlyClassificationSummary both hold per-month rows with
        /// ClassificationId and ReportingMonth, but they differ in field sets and key casing; see
        /// their types below.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("monthlySummary")]
        public List<MonthlySummaryRoot> MonthlySummary { get; set; } = new List<MonthlySummaryRoot>();

        [Newtonsoft.Json.JsonProperty("monthlyClassificationSummary")]
        public List<MonthlyClassificationSummaryRoot> MonthlyClassificationSummary { get; set; } = new List<MonthlyClassificationSummaryRoot>();

        /// <summary>
        /// Held as a list like the other sections, even though its row type has no id field to tell
        /// rows apart.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("executiveSummary")]
        public List<ExecutiveSummaryRoot> ExecutiveSummary { get; set; } = new List<ExecutiveSummaryRoot>();


        /// <summary>
        /// Report parameters: integer scope and time-zone ids, each paired with a display name
        /// string, plus four date strings that each have a formatted read-only counterpart.
        /// </summary>
        public class ReportParametersSummaryRoot
        {
            /// <summary>
            /// NullValueHandling.Ignore on a value type makes Newtonsoft skip a JSON null instead
            /// of converting it to int, which would fail, so the property keeps 0. The same holds
            /// for every int and double property in this file.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("PreferredScopeType", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int PreferredScopeType { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("PreferredScopeId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int PreferredScopeId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TimeZoneId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int TimeZoneId { get; set; } = default;

            /// <summary>
            /// For strings, Ignore means a JSON null leaves string.Empty rather than null, so
            /// string properties stay non-null after reading unless code assigns null.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("TimeZoneName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string TimeZoneName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ScopeTypeName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ScopeTypeName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ScopeIdName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ScopeIdName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ScopeIdDescription", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ScopeIdDescription { get; set; } = string.Empty;

            /// <summary>
            /// Kept as the raw text from JSON. If this key is missing or null it stays empty, and
            /// FromDateString then throws.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("FromDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string FromDate { get; set; } = string.Empty;

            /// <summary>
            /// Read-only, with no JsonProperty and no setter, so deserialization never writes it.
            /// Newtonsoft does include public getter-only properties when serializing, so
            /// serializing an instance runs this getter and can raise its exceptions.
            /// </summary>
            public string FromDateString
            {
                // DateTime.Parse uses the current culture and throws FormatException for the empty
                // default or for unparseable text. For text with a time part, such as one ending
                // in T13:45:00, the time is dropped: day 5 prints as "05", then the month as its
                // abbreviated name in the current culture, then the four-digit year. Text ending
                // in Z or carrying a UTC offset is converted to local time first, which can move
                // the printed day.
                get { return DateTime.Parse(FromDate).ToString("dd MMM yyyy"); }
            }

            [Newtonsoft.Json.JsonProperty("ThruDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ThruDate { get; set; } = string.Empty;

            /// <summary>
            /// Same parse-and-format as FromDateString, applied to ThruDate; an empty ThruDate
            /// throws on read.
            /// </summary>
            public string ThruDateString
            {
                get { return DateTime.Parse(ThruDate).ToString("dd MMM yyyy"); }
            }

            [Newtonsoft.Json.JsonProperty("EffectiveStartDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string EffectiveStartDate { get; set; } = string.Empty;

            /// <summary>
            /// Same parse-and-format as FromDateString, applied to EffectiveStartDate.
            /// </summary>
            public string EffectiveStartDateString
            {
                get { return DateTime.Parse(EffectiveStartDate).ToString("dd MMM yyyy"); }
            }

            [Newtonsoft.Json.JsonProperty("EffectiveThruDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string EffectiveThruDate { get; set; } = string.Empty;

            /// <summary>
            /// Same parse-and-format as FromDateString, applied to EffectiveThruDate.
            /// </summary>
            public string EffectiveThruDateString
            {
                get { return DateTime.Parse(EffectiveThruDate).ToString("dd MMM yyyy"); }
            }

        }

        /// <summary>
        /// Per-classification totals. Unlike the participant and executive rows, the committed
        /// figures here use the keys CommittedHours and NonCommittedHours without the Total prefix.
        /// TotalYTDAccruedHours otherwise appears only in ExecutiveSummaryRoot.
        /// </summary>
        public class ClassificationSummaryRoot
        {
            [Newtonsoft.Json.JsonProperty("ClassificationId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ClassificationId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("ClassificationName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ClassificationName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ClassificationDescription", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ClassificationDescription { get; set; } = string.Empty;

            /// <summary>
            /// All hour figures are double, so fractional hours such as 7.5 are kept.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("TotalAccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalAccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalYTDAccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalYTDAccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalScheduledHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalScheduledHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("CommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double CommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("NonCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double NonCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalActualBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalActualBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalPendingBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalPendingBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalBidHours { get; set; } = default;
        }

        /// <summary>
        /// Per-participant totals. It has the same measures as ClassificationSummaryRoot except the
        /// YTD figure, and it uses Total-prefixed keys for the committed figures.
        /// </summary>
        public class ParticipantSummaryRoot
        {
            [Newtonsoft.Json.JsonProperty("ParticipantId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ParticipantId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("FullName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string FullName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("TotalAccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalAccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalScheduledHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalScheduledHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalNonCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalNonCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalActualBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalActualBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalPendingBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalPendingBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalBidHours { get; set; } = default;
        }

        /// <summary>
        /// Totals for one ParticipantId and ClassificationId pair. Each row repeats FullName and
        /// the classification name and description.
        /// </summary>
        public class ParticipantClassificationSummaryRoot
        {
            [Newtonsoft.Json.JsonProperty("ParticipantId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ParticipantId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("FullName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string FullName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ClassificationId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ClassificationId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("ClassificationName", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ClassificationName { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ClassificationDescription", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ClassificationDescription { get; set; } = string.Empty;

            /// <summary>
            /// TransactionCount is the only integer count in the report rows; the hour measures
            /// below mirror ParticipantSummaryRoot.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("TransactionCount", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int TransactionCount { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalAccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalAccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalScheduledHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalScheduledHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalNonCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalNonCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalActualBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalActualBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalPendingBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalPendingBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalBidHours { get; set; } = default;
        }

        /// <summary>
        /// Monthly rows with camelCase keys. When reading, Newtonsoft falls back to a
        /// case-insensitive name match, so PascalCase JSON also binds; when writing, these exact
        /// camelCase names are emitted. Each Period figure sits beside a Running figure, both are
        /// taken as sent, and no running total is accumulated here.
        /// </summary>
        public class MonthlySummaryRoot
        {
            [Newtonsoft.Json.JsonProperty("classificationId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ClassificationId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("displayOrdinal", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int DisplayOrdinal { get; set; } = default;

            /// <summary>
            /// ReportingMonth and ReportingYear are separate integers read from JSON; nothing here
            /// derives them from ReportingDate or checks that they agree with it.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("reportingMonth", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ReportingMonth { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("reportingYear", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ReportingYear { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("accruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double AccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("scheduledHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double ScheduledHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("committedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double CommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("nonCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double NonCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("periodTotalActualBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double PeriodTotalActualBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("periodTotalPendingBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double PeriodTotalPendingBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("periodTotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double PeriodTotalBidHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("runningActualBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double RunningActualBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("runningPendingBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double RunningPendingBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("runningTotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double RunningTotalBidHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("reportingDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ReportingDate { get; set; } = string.Empty;

            /// <summary>
            /// Parses ReportingDate the way FromDateString does, with the same current-culture
            /// rules, local-time conversion and FormatException on the empty default.
            /// </summary>
            public string ReportingDateString
            {
                get { return DateTime.Parse(ReportingDate).ToString("dd MMM yyyy"); }
            }
        }

        /// <summary>
        /// Monthly rows per classification with display fields: Name, Description, ColorId and
        /// ColorCode. There is a ReportingMonth but no ReportingYear, so the year is available only
        /// through ReportingDate.
        /// </summary>
        public class MonthlyClassificationSummaryRoot
        {
            [Newtonsoft.Json.JsonProperty("ClassificationId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ClassificationId { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("DisplayOrdinal", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int DisplayOrdinal { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("Name", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string Name { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("Description", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string Description { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("ReportingMonth", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ReportingMonth { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("ColorId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public int ColorId { get; set; } = default;

            /// <summary>
            /// ColorCode is kept as text; nothing here parses or validates it.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("ColorCode", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ColorCode { get; set; } = string.Empty;

            [Newtonsoft.Json.JsonProperty("AccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double AccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("ScheduledHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double ScheduledHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("CommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double CommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("NonCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double NonCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("PeriodTotalActualBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double PeriodTotalActualBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("PeriodTotalPendingBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double PeriodTotalPendingBalance { get; set; } = default;

            /// <summary>
            /// Keys switch from PascalCase to camelCase from here down. Case-insensitive matching
            /// on read binds either form, but serialized output keeps this mixed casing.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("periodTotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double PeriodTotalBidHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("runningActualBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double RunningActualBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("runningPendingBalance", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double RunningPendingBalance { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("runningTotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double RunningTotalBidHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("reportingDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public string ReportingDate { get; set; } = string.Empty;


            /// <summary>
            /// Same parse-and-format as MonthlySummaryRoot.ReportingDateString; an empty
            /// ReportingDate throws on read.
            /// </summary>
            public string ReportingDateString
            {
                get { return DateTime.Parse(ReportingDate).ToString("dd MMM yyyy"); }
            }
        }

        /// <summary>
        /// Report-wide totals with no participant or classification id. Every field is read as
        /// sent, and none is computed from the other sections.
        /// </summary>
        public class ExecutiveSummaryRoot
        {
            [Newtonsoft.Json.JsonProperty("TotalAccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalAccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalYTDAccruedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalYTDAccruedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalScheduledHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalScheduledHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalNonCommittedHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalNonCommittedHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalActualBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalActualBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalPendingBalanceHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalPendingBalanceHours { get; set; } = default;

            [Newtonsoft.Json.JsonProperty("TotalBidHours", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalBidHours { get; set; } = default;

            /// <summary>
            /// TotalActualBalancePct is taken from JSON, not derived from TotalActualBalanceHours
            /// or the other totals in this class.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("TotalActualBalancePct", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
            public double TotalActualBalancePct { get; set; } = default;
        }
    }
}
