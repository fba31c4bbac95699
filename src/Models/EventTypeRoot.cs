/*
 * Deserialises the list of event types; Data starts empty, not null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models
{
    public class EventTypeRoot : JsonModelRoot
    {
        [JsonProperty("Data")]
        public List<EventTypeDataRoot> Data { get; set; } = new List<EventTypeDataRoot>();
    }
}
