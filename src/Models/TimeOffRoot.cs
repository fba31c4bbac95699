/*
 * Models the time-off response: under Data, a list of detail events and four summary fields kept
 * as strings. Each summary skips JSON nulls and so stays empty, and a missing detailEvents key
 * leaves an empty list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models
{
	public class TimeOffRoot : JsonModelRoot
	{
		[JsonProperty("Data")]
		public TimeOffDataRoot Data { get; set; } = new TimeOffDataRoot();
	}

	public class TimeOffDataRoot
	{
		[JsonProperty("detailEvents")]
		public List<DetailEventsRoot> DetailEvents { get; set; } = new();


		/// <summary>
		/// These summaries use explicit camelCase names, as detailEvents does, so they bind to the
		/// response keys exactly.
		/// </summary>
		[JsonProperty("executiveSummary", NullValueHandling = NullValueHandling.Ignore)]
		public string ExecutiveSummary { get; set; } = string.Empty;


		[JsonProperty("reviewStatusSummary", NullValueHandling = NullValueHandling.Ignore)]
		public string ReviewStatusSummary { get; set; } = string.Empty;


		[JsonProperty("eventReviewStatusSummary", NullValueHandling = NullValueHandling.Ignore)]
		public string EventReviewStatusSummary { get; set; } = string.Empty;


		[JsonProperty("monthlyTotals", NullValueHandling = NullValueHandling.Ignore)]
		public string MonthlyTotals { get; set; } = string.Empty;
	}
}
