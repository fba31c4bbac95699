/*
 * Models one recurring event returned under the Data key, with its timing, exception type,
 * processing details and seven day-of-week inclusion flags. Dates and times stay as raw strings,
 * and nothing here parses or validates them.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
	public class SingleRecurringEventRoot : JsonModelRoot
	{
		[JsonProperty("Data")]
		public SingleRecurringEventDataRoot Data { get; set; } = new SingleRecurringEventDataRoot();
	}

	/// <summary>
	/// Fields with NullValueHandling.Ignore keep their defaults when the JSON has null. The others,
	/// including the seven day flags and Duration, take whatever Json.NET assigns, so a null in a
	/// number or bool field makes Json.NET report an error instead of becoming 0 or false.
	/// </summary>
	public class SingleRecurringEventDataRoot
	{
		[JsonProperty]
		public int AssignmentType { get; set; }

		[JsonProperty]
		public int RecurringEventId { get; set; }

		[JsonProperty]
		public string StartTime { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string CreateDate { get; set; } = string.Empty;

		[JsonProperty]
		public bool AllDay { get; set; }

		[JsonProperty]
		public string EndDate { get; set; } = string.Empty;

		[JsonProperty]
		public int TimeZoneId { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int ScheduleId { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public int ProcessAgentId { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ProcessDate { get; set; } = string.Empty;

		[JsonProperty]
		public int ExceptionTypeId { get; set; }

		[JsonProperty]
		public string Description { get; set; } = string.Empty;

		/// <summary>
		/// The flags are separate booleans with no shared mask. They are declared in the order 4 to
		/// 7 and then 1 to 3, but Json.NET binds each one by name, so the order does not affect
		/// reading.
		/// </summary>
		[JsonProperty]
		public bool IncludeDayOfWeek4 { get; set; }

		[JsonProperty]
		public bool IncludeDayOfWeek5 { get; set; }

		[JsonProperty]
		public bool IncludeDayOfWeek6 { get; set; }

		[JsonProperty]
		public bool IncludeDayOfWeek7 { get; set; }

		[JsonProperty]
		public bool IncludeDayOfWeek1 { get; set; }

		[JsonProperty]
		public bool IncludeDayOfWeek2 { get; set; }

		[JsonProperty]
		public bool IncludeDayOfWeek3 { get; set; }

		[JsonProperty]
		public string StartDate { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public bool LastUpdate { get; set; }

		[JsonProperty]
		public double Duration { get; set; }

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string BaseDate { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string Location { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string ProcessAgentName { get; set; } = string.Empty;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string Processed { get; set; } = string.Empty;
	}
}
