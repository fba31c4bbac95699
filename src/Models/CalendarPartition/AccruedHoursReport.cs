/*
 * Wraps an accrued-hours report payload under the JSON key Data, starting as an empty instance
 * until deserialized.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models.CalendarPartition
{
    public class AccruedHoursReport : JsonModelRoot
    {
		[JsonProperty("Data")]
		public AccruedHoursReportDataRoot Data { get; set; } = new AccruedHoursReportDataRoot();
    }
}
