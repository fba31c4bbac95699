/*
 * Reads each day's PTO availability for a bid-round participant and provides a display shape for
 * the calendar. The service's list deserialises into BidRoundParticipantAvailablePTODataRoot
 * items, and each item turns its colour code into a Xamarin Color when read. CalendarEventDisplay
 * is a plain holder with settable values that other code fills, and its Title mirrors the
 * verbiage.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QUAVILIO.Products.Mobile.Models.CalendarPartition.PtoClassificationBidRoundParticipant
{
    /// <summary>
    /// The PTO still available per day to a bid-round participant, with the likelihood of approval.
    /// </summary>
    public class BidRoundParticipantAvailablePTO : JsonModelRoot
    {
        /// <summary>
        /// One entry per schedule date. The list is empty, not null, when the reply has no Data
        /// key.
        /// </summary>
        [JsonProperty("Data")]
        public List<BidRoundParticipantAvailablePTODataRoot> Data { get; set; } = new List<BidRoundParticipantAvailablePTODataRoot>();
    }

    public class BidRoundParticipantAvailablePTODataRoot
    {
        /// <summary>
        /// Kept as the server's text; nothing here parses it into a date.
        /// </summary>
        [JsonProperty("ScheduleDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduleDate { get; set; } = string.Empty;

        [JsonProperty("MaxAvailablePTOHours", NullValueHandling = NullValueHandling.Ignore)]
        public double MaxAvailablePTOHours { get; set; }

        [JsonProperty("UsageHours", NullValueHandling = NullValueHandling.Ignore)]
        public double UsageHours { get; set; }

        [JsonProperty("CommittedHours", NullValueHandling = NullValueHandling.Ignore)]
        public double CommittedHours { get; set; }

        [JsonProperty("BidHoursByHighRankedParticipants", NullValueHandling = NullValueHandling.Ignore)]
        public double BidHoursByHighRankedParticipants { get; set; }

        [JsonProperty("LikelyAvailableBalance", NullValueHandling = NullValueHandling.Ignore)]
        public double LikelyAvailableBalance { get; set; }

        [JsonProperty("LikelihoodFactor", NullValueHandling = NullValueHandling.Ignore)]
        public double LikelihoodFactor { get; set; }

        [JsonProperty("LikelihoodPartition", NullValueHandling = NullValueHandling.Ignore)]
        public int LikelihoodPartition { get; set; }

        [JsonProperty("LikelihoodPartitionVerbiage", NullValueHandling = NullValueHandling.Ignore)]
        public string LikelihoodPartitionVerbiage { get; set; } = string.Empty;

        /// <summary>
        /// The JSON key LikelihoodPartitionColor fills this string. The C# name
        /// LikelihoodPartitionColor belongs to the Color derived from it below.
        /// </summary>
        [JsonProperty("LikelihoodPartitionColor", NullValueHandling = NullValueHandling.Ignore)]
        public string LikelihoodPartitionColorCode { get; set; } = string.Empty;

        /// <summary>
        /// Ignored by the serializer, so the computed Color is never written out. Color.FromHex
        /// parses the code on every read; for example, "#FF0000" gives red.
        /// </summary>
        [JsonIgnore]
        public Color LikelihoodPartitionColor => Color.FromHex(LikelihoodPartitionColorCode);
    }

    /// <summary>
    /// One day's availability as the worksheet's calendar shows it.
    /// </summary>
    public class CalendarEventDisplay
    {
        /// <summary>
        /// Read-only and follows LikelihoodPartitionVerbiage, so setting the verbiage also changes
        /// the title shown.
        /// </summary>
        public string Title => LikelihoodPartitionVerbiage;
        public double AvailablePTOHours { get; set; }
        public double TotalScheduledHours { get; set; }
        public double HoursBid { get; set; }
        public double BidHoursAlreadyCommitted { get; set; }
        public double LikelyRemainingHours { get; set; }
        public string CalculatedLikelihood { get; set; } = string.Empty;
        public int LikelihoodPartition { get; set; }
        public string LikelihoodPartitionVerbiage { get; set; } = string.Empty;
        public Color LikelihoodPartitionColor { get; set; }
    }
}
