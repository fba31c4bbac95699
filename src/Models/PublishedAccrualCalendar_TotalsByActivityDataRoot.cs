/*
 * Holds the deserialized result of an accrual totals-by-activity report as five lists, one per
 * top-level JSON key, each of a nested row type. Json.NET fills the lists from the camelCase keys
 * declared on them, while the row types' fields carry no explicit names and bind by property name,
 * matching case-insensitively when there is no exact match. String fields start empty, and
 * attributed fields skip JSON nulls, so defaults stay in place. The parameters row derives two
 * display dates from its raw FromDate and ThruDate text each time they are read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models
{
    public class PublishedAccrualCalendar_TotalsByActivityDataRoot
    {
        public  PublishedAccrualCalendar_TotalsByActivityDataRoot()
        {
        }

		/// <summary>
		/// One set of report filters. When the JSON gives null, the Ignore setting skips the
		/// assignment, so integer fields keep 0 and strings keep empty instead of Json.NET
		/// rejecting a null for a non-nullable int.
		/// </summary>
		public class ReportParametersRoot
		{
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public int PreferredScopeType { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public int PreferredScopeId { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public int TimeZoneId { get; set; }

			/// <summary>
			/// Parses FromDate with the current culture and reformats it as a two-digit day,
			/// abbreviated month and four-digit year, so a day of 5 shows as 05. An empty or
			/// unparseable FromDate throws on read, and since this property is public and not
			/// ignored, Json.NET also reads it when serializing.
			/// </summary>
			public string FromDateString => DateTime.Parse(FromDate).ToString("dd MMM yyyy");

			/// <summary>
			/// Same conversion as FromDateString applied to ThruDate, with the same need for
			/// parseable text.
			/// </summary>
			public string ThruDateString => DateTime.Parse(ThruDate).ToString("dd MMM yyyy");

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string ScopeTypeName { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string ScopeIdName { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string ScopeIdDescription { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string TimeZoneName { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string ActivityName { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string FromDate { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string ThruDate { get; set; } = string.Empty;
		}

		/// <summary>
		/// Per-transaction-type hours for the accrual part of the report, with period and
		/// year-to-date totals. It has the same fields as TransactionSummaryByTransactionTypeRoot
		/// but binds to its own list.
		/// </summary>
		public class AccrualSummaryByTransactionTypeRoot
		{
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public int AccrualTransactionTypeId { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string AccrualTransactionTypeName { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalTransactionHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDTransactionHours { get; set; }
		}

		/// <summary>
		/// Totals row for the accrual part, field for field the same as TransactionSummaryRoot but
		/// kept as a separate type for the accrualSummary list.
		/// </summary>
		public class AccrualSummaryRoot
		{
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalAccruedHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalScheduledHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDAccruedHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDScheduledHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalAccrualBalance { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDAccrualBalance { get; set; }
		}

		public class TransactionSummaryByTransactionTypeRoot
		{
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public int AccrualTransactionTypeId { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public string AccrualTransactionTypeName { get; set; } = string.Empty;

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalTransactionHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDTransactionHours { get; set; }
		}

		public class TransactionSummaryRoot
		{
			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalAccruedHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalScheduledHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDAccruedHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDScheduledHours { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalAccrualBalance { get; set; }

			[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
			public double TotalYTDAccrualBalance { get; set; }
		}

		/// <summary>
		/// Every list starts empty, so a report that lacks one of these keys still yields an empty
		/// list rather than null.
		/// </summary>
		[JsonProperty("reportParameters")]
		public List<ReportParametersRoot> ReportParameters { get; set; } = new();


		[JsonProperty("accrualSummaryByTransactionType")]
		public List<AccrualSummaryByTransactionTypeRoot> AccrualSummaryByTransactionType { get; set; } = new();


		[JsonProperty("accrualSummary")]
		public List<AccrualSummaryRoot> AccrualSummary { get; set; } = new();


		[JsonProperty("transactionSummaryByTransactionType")]
		public List<TransactionSummaryByTransactionTypeRoot> TransactionSummaryByTransactionType { get; set; } = new();


		[JsonProperty("transactionSummary")]
		public List<TransactionSummaryRoot> TransactionSummary { get; set; } = new();
	}
}
