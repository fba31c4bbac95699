/*
 * Maps the Data object of a sign-in reply onto typed properties. Newtonsoft fills them by the
 * names in the JsonProperty attributes, and a null value in the reply leaves the property's
 * default in place.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    /// <summary>
    /// Reply to Authenticate / AuthenticateEx: who signed in and the token later calls carry.
    /// </summary>
    public class AuthenticateRoot : JsonModelRoot
    {
        /// <summary>
        /// Starts as an empty object, so Data is not null when the reply has no Data key.
        /// </summary>
        [JsonProperty("Data")]
        public AuthenticateDataRoot Data { get; set; } = new AuthenticateDataRoot();
    }

    public class AuthenticateDataRoot
    {
        /// <summary>
        /// An empty string, not null, when the reply carries no token or a null one, because of the
        /// initializer and NullValueHandling.Ignore.
        /// </summary>
        [JsonProperty("AuthToken", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthToken { get; set; } = string.Empty;

        [JsonProperty("AgentId", NullValueHandling = NullValueHandling.Ignore)]
        public int AgentId { get; set; }

        [JsonProperty("UserRole", NullValueHandling = NullValueHandling.Ignore)]
        public int UserRole { get; set; }

        [JsonProperty("TimeZone", NullValueHandling = NullValueHandling.Ignore)]
        public string TimeZone { get; set; } = string.Empty;

        [JsonProperty("CurrentRAPId", NullValueHandling = NullValueHandling.Ignore)]
        public int CurrentRAPId { get; set; }

        [JsonProperty("FirstDayOfScheduleWeek", NullValueHandling = NullValueHandling.Ignore)]
        public int FirstDayOfScheduleWeek { get; set; }
    }
}
