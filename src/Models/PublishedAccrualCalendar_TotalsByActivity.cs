/*
 * Wraps one PublishedAccrualCalendar_TotalsByActivityDataRoot under Data, created up front so it
 * is not null when the key is missing.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    public class PublishedAccrualCalendar_TotalsByActivity : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public PublishedAccrualCalendar_TotalsByActivityDataRoot Data { get; set; } = new PublishedAccrualCalendar_TotalsByActivityDataRoot();

        #endregion
    }
}
