/*
 * Reads a news list: HotNewsRoot adds a Data list to the shared envelope, and each HotNewsDataRoot
 * maps the snake_case keys sa_message_id and message_body onto PascalCase properties.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models
{
    public class HotNewsRoot : JsonModelRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("Data")]
        public List<HotNewsDataRoot> Data { get; set; } = new List<HotNewsDataRoot>();

        #endregion
    }

    public class HotNewsDataRoot
    {
        #region ActionResult::Data Section

        [JsonProperty("sa_message_id")]
        public int MessageId { get; set; }

        [JsonProperty("message_body")]
        public string MessageBody { get; set; } = string.Empty;

        #endregion
    }
}
