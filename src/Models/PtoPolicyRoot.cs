/*
 * Reads a list of policies: PtoPolicy holds PtoPolicyDataRoot items under Data. Each item is a
 * shorter form of PtoPolicy_IdDataRoot, without the user, people or classification totals other
 * than QualifiedClassificationsCount.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models
{
    public class PtoPolicy : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public List<PtoPolicyDataRoot> Data { get; set; } = new List<PtoPolicyDataRoot>();

        #endregion
    }

    public class PtoPolicyDataRoot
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
            // Reformats LastUpdate as two-digit day, abbreviated month and four-digit year via
            // DateTime.Parse in the current culture. An empty string throws FormatException.
            get { return DateTime.Parse(LastUpdate).ToString("dd MMM yyyy"); }
        }

        [JsonProperty("CreateDate", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateDate { get; set; } = string.Empty;

        public string CreateDateString
        {
            // Same conversion for CreateDate, with the same failure on an empty value.
            get { return DateTime.Parse(CreateDate).ToString("dd MMM yyyy"); }
        }

        [JsonProperty("AutoRenew", NullValueHandling = NullValueHandling.Ignore)]
        public bool AutoRenew { get; set; }

        [JsonProperty("Active", NullValueHandling = NullValueHandling.Ignore)]
        public bool Active { get; set; }

        [JsonProperty("QualifiedClassificationsCount", NullValueHandling = NullValueHandling.Ignore)]
        public int QualifiedClassificationsCount { get; set; }

        #endregion
    }
}
