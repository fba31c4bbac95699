/*
 * Carries the exception details the server may return inside a JsonModelRoot's ExceptionResult,
 * one property per JSON key. No property sets NullValueHandling.Ignore, so a JSON null replaces
 * the empty-string default with null, and a null for the plain int RemoteStackIndex makes
 * Newtonsoft throw.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    public class ExceptionResultRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("ClassName")]
        public string ClassName { get; set; } = string.Empty;

        [JsonProperty("Message")]
        public string Message { get; set; } = string.Empty;

        [JsonProperty("Data")]
        public string Data { get; set; } = string.Empty;

        [JsonProperty("InnerException")]
        public string InnerException { get; set; } = string.Empty;

        [JsonProperty("HelpURL")]
        public string HelpURL { get; set; } = string.Empty;

        [JsonProperty("StackTraceString")]
        public string StackTraceString { get; set; } = string.Empty;

        [JsonProperty("RemoteStackTraceString")]
        public string RemoteStackTraceString { get; set; } = string.Empty;

        [JsonProperty("RemoteStackIndex")]
        public int RemoteStackIndex { get; set; }

        [JsonProperty("ExceptionMethod")]
        public string ExceptionMethod { get; set; } = string.Empty;

        /// <summary>
        /// Kept as text, so a numeric HResult in the JSON is read in its string form.
        /// </summary>
        [JsonProperty("HResult")]
        public string HResult { get; set; } = string.Empty;

        [JsonProperty("Source")]
        public string Source { get; set; } = string.Empty;

        [JsonProperty("WatsonBuckets")]
        public string WatsonBuckets { get; set; } = string.Empty;

        [JsonProperty("ParamName")]
        public string ParamName { get; set; } = string.Empty;

        #endregion
    }
}
