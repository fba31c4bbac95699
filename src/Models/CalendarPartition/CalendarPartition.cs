/*
 * Wraps a single CalendarPartitionDataRoot under the JSON key "Data", initialized non-null.
 */
namespace QUAVILIO.Products.Mobile.Models.CalendarPartition
{
    public class CalendarPartition : JsonModelRoot
    {
        [Newtonsoft.Json.JsonProperty("Data")]
        public CalendarPartitionDataRoot Data { get; set; } = new CalendarPartitionDataRoot();
    }
}
