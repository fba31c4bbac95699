/*
 * Holds a list of per-day schedule summaries, each a date string and a work range. At read time
 * the date is also offered as an English weekday name and as the full month name, day and year in
 * the current culture, and both throw if ScheduleDate cannot be parsed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace QUAVILIO.Products.Mobile.Models
{
	public class ScheduleSummaryRoot : JsonModelRoot
	{
		[JsonProperty("Data")]
		public List<ScheduleSummaryDataRoot> Data { get; set; } = new();
	}

	public class ScheduleSummaryDataRoot
	{
		[JsonProperty]
		public string ScheduleDate { get; set; } = string.Empty;

		public string ScheduleDateDayOfWeek => DateTime.Parse(this.ScheduleDate).ToString("dddd", new CultureInfo("en-US"));

		public string ScheduleDateString => DateTime.Parse(this.ScheduleDate).ToString("MMMM dd, yyyy");

		[JsonProperty]
		public string WorkRange { get; set; } = string.Empty;
	}
}
