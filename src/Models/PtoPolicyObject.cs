/*
 * Reads a single policy record. PtoPolicy_Id puts one PtoPolicy_IdDataRoot under Data, created up
 * front so it exists even when the key is absent. The data class holds the policy's counts and
 * percentages with Ignore on every key, so a JSON null keeps the default, and two read-only
 * properties reformat the date strings for display.
 */
using Newtonsoft.Json;
using System;

namespace QUAVILIO.Products.Mobile.Models
{
    public class PtoPolicy_Id : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public PtoPolicy_IdDataRoot Data { get; set; } = new PtoPolicy_IdDataRoot();

        #endregion
    }

    public class PtoPolicy_IdDataRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("PolicyId", NullValueHandling = NullValueHandling.Ignore)]
        public int PolicyId { get; set; }

        [JsonProperty("Name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; } = string.Empty;

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; } = string.Empty;

        [JsonProperty("LastUpdate", NullValueHandling = NullValueHandling.Ignore)]
        public string LastUpdate { get; set; } = string.Empty;

        public string LastUpdateString
        {
            // Parsed with the current culture and printed as two-digit day, abbreviated month name
            // and four-digit year. An empty LastUpdate, which is what a missing or null key
            // leaves, makes DateTime.Parse throw FormatException.
            get { return DateTime.Parse(LastUpdate).ToString("dd MMM yyyy"); }
        }

        [JsonProperty("CreateDate", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateDate { get; set; } = string.Empty;

        public string CreateDateString
        {
            // Same format and failure rule as LastUpdateString, applied to CreateDate.
            get { return DateTime.Parse(CreateDate).ToString("dd MMM yyyy"); }
        }

        [JsonProperty("AutoRenew", NullValueHandling = NullValueHandling.Ignore)]
        public bool AutoRenew { get; set; }

        [JsonProperty("Active", NullValueHandling = NullValueHandling.Ignore)]
        public bool Active { get; set; }

        [JsonProperty("UserId", NullValueHandling = NullValueHandling.Ignore)]
        public int UserId { get; set; }

        [JsonProperty("PeopleCount", NullValueHandling = NullValueHandling.Ignore)]
        public int PeopleCount { get; set; }

        [JsonProperty("ClassificationsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int ClassificationsCount { get; set; }

        [JsonProperty("QualifiedClassificationsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int QualifiedClassificationsCount { get; set; }

        /// <summary>
        /// Kept as double, so fractional values in the JSON are preserved.
        /// </summary>
        [JsonProperty("PeoplePercent", NullValueHandling = NullValueHandling.Ignore)]
        public double PeoplePercent { get; set; }

        [JsonProperty("ClassificationsPercent", NullValueHandling = NullValueHandling.Ignore)]
        public double ClassificationsPercent { get; set; }

        #endregion
    }
}
