/*
 * MemoRoot reads a list of memos under Data. Each MemoDataRoot adds read-only display text, built
 * from its raw fields each time it is read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace QUAVILIO.Products.Mobile.Models
{
    public class MemoRoot : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public List<MemoDataRoot> Data { get; set; } = new List<MemoDataRoot>();

        #endregion
    }

    public class MemoDataRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("MemoId", NullValueHandling = NullValueHandling.Ignore)]
        public int MemoId { get; set; }

        [JsonProperty("Sender", NullValueHandling = NullValueHandling.Ignore)]
        public string Sender { get; set; } = string.Empty;

        public string SenderString
        {
            get { return $"From: {Sender}"; }
        }

        [JsonProperty("Subject", NullValueHandling = NullValueHandling.Ignore)]
        public string Subject { get; set; } = string.Empty;

        [JsonProperty("MemoDate", NullValueHandling = NullValueHandling.Ignore)]
        public string MemoDate { get; set; } = string.Empty;

        public string MemoDateString
        {
            // DateTime.Parse uses the current culture and throws FormatException on an empty or
            // unreadable MemoDate, so this fails when the key was missing or null. The "f" format
            // gives a long date with a short time.
            get { return System.DateTime.Parse(MemoDate).ToString("f"); }
        }

        [JsonProperty("ReadFlag", NullValueHandling = NullValueHandling.Ignore)]
        public bool ReadFlag { get; set; }

        [JsonProperty("Body", NullValueHandling = NullValueHandling.Ignore)]
        public string Body { get; set; } = string.Empty;

        [JsonProperty("RecipientRowId", NullValueHandling = NullValueHandling.Ignore)]
        public int RecipientRowId { get; set; }

        public string BodyStringNoHTML
        {
            // Line-break tags in the six listed spellings become CRLF before the non-greedy <.*?>
            // pass strips every other tag. Entities are decoded last, so an encoded &lt;b&gt;
            // survives as literal text. For example, "A<br/>B &amp; <i>C</i>" becomes "A", CRLF,
            // "B & C".
            get { return WebUtility.HtmlDecode(Regex.Replace(Body.Replace("<br>", "\r\n").Replace("<br/>", "\r\n").Replace("<br />", "\r\n").Replace("<BR>", "\r\n").Replace("<BR/>", "\r\n").Replace("<BR />", "\r\n"), "<.*?>", String.Empty)); }
        }

        #endregion
    }
}
