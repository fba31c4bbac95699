/*
 * Base envelope that each response root in these models extends with its own Data property. Ignore
 * on each key means a JSON null leaves the default: Success false, ExceptionResult null, the
 * strings empty.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    public class JsonModelRoot
    {
        #region JsonModelRoot Standard Object Section

        [JsonProperty("Success", NullValueHandling = NullValueHandling.Ignore)]
        public bool Success { get; set; }

        [JsonProperty("ExceptionResult", NullValueHandling = NullValueHandling.Ignore)]
        public ExceptionResultRoot ExceptionResult { get; set; }

        [JsonProperty("Message", NullValueHandling = NullValueHandling.Ignore)]
        public string Message { get; set; } = string.Empty;

        [JsonProperty("StackTrace", NullValueHandling = NullValueHandling.Ignore)]
        public string StackTrace { get; set; } = string.Empty;

        #endregion
    }
}
