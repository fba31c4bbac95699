/*
 * NotificationRoot reads a list of notifications under Data. Each NotificationDataRoot keeps the
 * raw fields and derives a plain-text body from BodyText.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace QUAVILIO.Products.Mobile.Models
{
    public class NotificationRoot : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public List<NotificationDataRoot> Data { get; set; } = new List<NotificationDataRoot>();

        #endregion
    }

    public class NotificationDataRoot
    {
        #region NotificationRoot::Data Section

        [JsonProperty("MobileNotificationId")]
        public int MobileNotificationId { get; set; }

        [JsonProperty("RecipientId")]
        public int RecipientId { get; set; }

        [JsonProperty("RecipientTypeId")]
        public int RecipientTypeId { get; set; }

        [JsonProperty("SubjectText")]
        public string SubjectText { get; set; } = string.Empty;
        
        [JsonProperty("BodyText")]
        public string BodyText { get; set; } = string.Empty;

        /// <summary>
        /// Works like the memo body cleanup but also turns &lt;p&gt; and &lt;P&gt; into CRLF before
        /// the tag-stripping regex. So "&lt;p&gt;Hi&lt;/p&gt;&lt;p&gt;Yo&lt;/p&gt;" becomes CRLF,
        /// "Hi", CRLF, "Yo" once the closing tags are removed, and entities are decoded last.
        /// Because BodyText has no Ignore setting, a JSON null leaves it null and the first Replace
        /// throws NullReferenceException.
        /// </summary>
        public string BodyTextNoHTML
        {
            get { return WebUtility.HtmlDecode(Regex.Replace(BodyText.Replace("<br>", "\r\n").Replace("<br/>", "\r\n").Replace("<br />", "\r\n").Replace("<BR>", "\r\n").Replace("<BR/>", "\r\n").Replace("<BR />", "\r\n").Replace("<p>", "\r\n").Replace("<P>","\r\n"), "<.*?>", String.Empty)); }
        }

        [JsonProperty("DeliveryTime")]
        public string DeliveryTime { get; set; } = string.Empty;

        [JsonProperty("AcceptsResponse")]
        public bool AcceptsResponse { get; set; }

        [JsonProperty("CreateDate")]
        public string CreateDate { get; set; } = string.Empty;

        [JsonProperty("ClientTypeId")]
        public int ClientTypeId { get; set; }

        [JsonProperty("ClientId")]
        public int ClientId { get; set; }

        #endregion
    }
}
