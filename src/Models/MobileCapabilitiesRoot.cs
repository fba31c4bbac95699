/*
 * Reads which app features are switched on for the user. Each Enable flag starts true, so a flag
 * the server leaves out stays enabled. Data starts as an empty object, so a response with no Data
 * key reports all features enabled.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    public class MobileCapabilitiesRoot : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public MobileCapabilitiesDataRoot Data { get; set; } = new MobileCapabilitiesDataRoot();

        #endregion
    }

    public class MobileCapabilitiesDataRoot
    {
        #region MobileCapabilitiesRoot::Data Section

        [JsonProperty("AgentId")]
        public int AgentId { get; set; }

        [JsonProperty("UserId")]
        public int UserId { get; set; }

        [JsonProperty("EnablePhotoUpload")]
        public bool EnablePhotoUpload { get; set; } = true;

        [JsonProperty("EnableInfo")]
        public bool EnableInfo { get; set; } = true;

        [JsonProperty("EnableLateCheckin")]
        public bool EnableLateCheckin { get; set; } = true;

        [JsonProperty("EnableMemos")]
        public bool EnableMemos { get; set; } = true;

        [JsonProperty("EnableNotifications")]
        public bool EnableNotifications { get; set; } = true;

        [JsonProperty("EnablePTORequests")]
        public bool EnablePTORequests { get; set; } = true;

        [JsonProperty("EnableScheduleView")]
        public bool EnableScheduleView { get; set; } = true;

        [JsonProperty("EnableSickCheckin")]
        public bool EnableSickCheckin { get; set; } = true;

        #endregion
    }
}
