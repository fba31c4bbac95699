/*
 * Models the schedule adherence response as a wrapper whose Data object holds three lists:
 * per-interval adherence records, per-day totals and scheduled intervals. Json.NET fills the lists
 * from the camelCase keys on them, while row fields bind by their property names. Times arrive as
 * strings and become DateTime values or weekday names only when the computed properties are read,
 * and each read parses the text again. Rows are not linked by reference; every row type carries
 * its own agent id and ScheduleDate.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QUAVILIO.Products.Mobile.Models
{
	public class ScheduleAdherenceRoot : JsonModelRoot
	{
		/// <summary>
		/// Starts as an empty data object, so a response without a Data key leaves callers with
		/// empty lists rather than null.
		/// </summary>
		[JsonProperty("Data")]
		public ScheduleAdherenceDataRoot Data { get; set; } = new ScheduleAdherenceDataRoot();
	}

	public class ScheduleAdherenceDataRoot
	{
		[JsonProperty("adherenceIntervals")]
		public List<ScheduleAdherenceAdherenceIntervalsRoot> AdherenceIntervals { get; set; } = new();


		[JsonProperty("scheduleDays")]
		public List<ScheduleAdherenceScheduleDaysRoot> ScheduleDays { get; set; } = new();


		[JsonProperty("scheduleIntervals")]
		public List<ScheduleAdherenceScheduleIntervalsRoot> ScheduleIntervals { get; set; } = new();

	}

	/// <summary>
	/// One adherence slot comparing scheduled and actual state. Fields with
	/// NullValueHandling.Ignore keep 0, false or empty when the JSON has null. StartTime, EndTime,
	/// Duration, TimeZoneId, AgentId and ScheduleDate use the default setting, so a null string is
	/// assigned as null, and a null number makes Json.NET report an error.
	/// </summary>
	public class ScheduleAdherenceAdherenceIntervalsRoot
	{
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int SeqNo { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int RowNumber { get; set; }

		[JsonProperty]
		public string StartTime { get; set; } = string.Empty;

		/// <summary>
		/// Parses StartTime with the current culture on every read, so an empty or malformed
		/// StartTime throws here.
		/// </summary>
		public DateTime StartTimeDateTime => DateTime.Parse(this.StartTime);

		/// <summary>
		/// Gives the weekday name in the current culture, unlike the schedule-interval version,
		/// which always uses en-US names.
		/// </summary>
		public string StartTimeDayOfWeek => DateTime.Parse(this.StartTime).ToString("dddd");

		[JsonProperty]
		public string EndTime { get; set; } = string.Empty;

		/// <summary>
		/// Applies the same parse as StartTimeDateTime to EndTime.
		/// </summary>
		public DateTime EndTimeDateTime => DateTime.Parse(this.EndTime);

		[JsonProperty]
		public double Duration { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool ActualState { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ScheduledState { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ScheduleStateTxt { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ActualStateTxt { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool InAdherence { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int AdherenceGroupIntervalId { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int DataSourceId { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string Color { get; set; } = string.Empty;

		[JsonProperty]

		public int TimeZoneId { get; set; }

		[JsonProperty]
		public int AgentId { get; set; }

		[JsonProperty]
		public string ScheduleDate { get; set; } = string.Empty;
	}

	/// <summary>
	/// Per-day totals. The variance and percentage fields are taken from the JSON as given and are
	/// not recomputed from the scheduled and actual totals here.
	/// </summary>
	public class ScheduleAdherenceScheduleDaysRoot
	{
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int RowNumber { get; set; }

		[JsonProperty]
		public string ScheduleDate { get; set; } = string.Empty;

		[JsonProperty]
		public string ScheduleDateUTC { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int TransactionCount { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalScheduledInQueue { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalScheduledOutQueue { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalActualInQueue { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalActualOutQueue { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double InQueueVariance { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double OutQueueVariance { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalScheduled { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalActual { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double InQueueVariancePct { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double OutQueueVariancePct { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalVariance { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public double TotalVariancePct { get; set; }

		[JsonProperty]
		public bool IsActive { get; set; }

		/// <summary>
		/// Unlike the int agent ids on the two interval types, this one is a string, so matching
		/// rows across lists needs a conversion.
		/// </summary>
		[JsonProperty]
		public string AgentId { get; set; } = string.Empty;
	}

	/// <summary>
	/// One scheduled interval, optionally tied to an exception. IntervalEnd stays as raw text with
	/// no parsed companion, while the start has both DateTime and weekday forms.
	/// </summary>
	public class ScheduleAdherenceScheduleIntervalsRoot
	{
		[JsonProperty]
		public int RowNumber { get; set; }

		[JsonProperty]
		public int AgentID { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int PublishedIntervalId { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int ExceptionID { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int ExceptionTypeID { get; set; }

		[JsonProperty]
		public string StartTime { get; set; } = string.Empty;

		public DateTime StartTimeDateTime => DateTime.Parse(this.StartTime);

		/// <summary>
		/// Formats with en-US names so the weekday reads in English on any device, though the date
		/// itself is still parsed with the current culture.
		/// </summary>
		public string StartTimeDayOfWeek => DateTime.Parse(this.StartTime).ToString("dddd", new CultureInfo("en-US"));

		[JsonProperty]
		public double Duration { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int SplitInterval { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int Priority { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool AtWork { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool InQueue { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool Paid { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool IsWorkingInterval { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool IsQueueAdherence { get; set; }

		[JsonProperty]
		public int TimeZoneId { get; set; }

		[JsonProperty]
		public string AgentName { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string Color { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ExceptionTypeName { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ExceptionLocation { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ExceptionDescription { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string IntervalEnd { get; set; } = string.Empty;

		[JsonProperty]
		public string ScheduleDate { get; set; } = string.Empty;
	}
}
