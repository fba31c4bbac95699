/*
 * Holds one event type as read from JSON by Newtonsoft, with each property bound to the key named
 * in its JsonProperty attribute. Strings start as empty. Where NullValueHandling.Ignore is set, a
 * JSON null leaves that default in place, while on the other string properties a JSON null is
 * stored as null. ColorCodeConverted turns the stored ColorCode text into a Xamarin.Forms Color
 * for binding.
 */
using Newtonsoft.Json;
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Models
{
    public class EventTypeDataRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("ExceptionTypeId")]
        public int ExceptionTypeId { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; } = string.Empty;

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; } = string.Empty;

        [JsonProperty("PriorityId")]
        public int PriorityId { get; set; }

        /// <summary>
        /// Unlike Name and Description, a JSON null here is assigned, replacing the empty default
        /// with null.
        /// </summary>
        [JsonProperty("PriorityName")]
        public string PriorityName { get; set; } = string.Empty;

        [JsonProperty("ColorCode")]
        public string ColorCode { get; set; } = string.Empty;

        /// <summary>
        /// Recomputed from ColorCode with Color.FromHex on every read. It has no setter, so
        /// deserialization never assigns it, and changing ColorCode changes what it returns.
        /// </summary>
        public Color ColorCodeConverted
        {
            get { return Color.FromHex(ColorCode); }
        }

        [JsonProperty("ColorId")]
        public int ColorId { get; set; }

        [JsonProperty("ColorName")]
        public string ColorName { get; set; } = string.Empty;

        [JsonProperty("Approval")]
        public bool Approval { get; set; }

        [JsonProperty("ExceptionParent", NullValueHandling = NullValueHandling.Ignore)]
        public string ExceptionParent { get; set; } = string.Empty;

        [JsonProperty("IsConstrained")]
        public bool IsConstrained { get; set; }

        [JsonProperty("IsWorkingInterval")]
        public bool IsWorkingInterval { get; set; }

        [JsonProperty("IsAdherenceState")]
        public bool IsAdherenceState { get; set; }

        [JsonProperty("IsReferencedAsWorkType")]
        public bool IsReferencedAsWorkType { get; set; }

        [JsonProperty("IsLocked")]
        public bool IsLocked { get; set; }

        [JsonProperty("IsAvailable")]
        public bool IsAvailable { get; set; }

        [JsonProperty("SeqNo")]
        public int SeqNo { get; set; }

        [JsonProperty("IsTrade")]
        public bool IsTrade { get; set; }

        /// <summary>
        /// Ignore lets a JSON null here be skipped, leaving false, where binding null to a plain
        /// bool would make Newtonsoft throw.
        /// </summary>
        [JsonProperty("IsWork", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsWork { get; set; }

        [JsonProperty("IsQueue", NullValueHandling = NullValueHandling.Ignore)]
        public bool IsQueue { get; set; }

        [JsonProperty("StartTime", NullValueHandling = NullValueHandling.Ignore)]
        public string StartTime { get; set; } = string.Empty;

        [JsonProperty("DefaultIntervalDuration", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultIntervalDuration { get; set; } = string.Empty;

        [JsonProperty("DefaultIntervalDescription", NullValueHandling = NullValueHandling.Ignore)]
        public string DefaultIntervalDescription { get; set; } = string.Empty;

        [JsonProperty("IsPaid")]
        public bool IsPaid { get; set; }

        #endregion
    }
}
