/*
 * Models a calendar-event response: CalendarEvent extends JsonModelRoot with a Data list of
 * CalendarEventDataRoot rows, which Newtonsoft.Json fills from the named keys. Defaults of 0,
 * false, empty string and empty list stand when keys are missing or null.
 */
using System;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile.Models.CalendarPartition
{
    public class CalendarEvent : JsonModelRoot
    {
        [Newtonsoft.Json.JsonProperty("Data")]
        public List<CalendarEventDataRoot> Data { get; set; } = new List<CalendarEventDataRoot>();
    }

    public class CalendarEventDataRoot
    {
        [Newtonsoft.Json.JsonProperty("CalendarId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int CalendarId { get; set; } = default;

        [Newtonsoft.Json.JsonProperty("CalendarDate", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CalendarDate { get; set; } = string.Empty;

        /// <summary>
        /// Parses CalendarDate on every read with DateTime.Parse in the current culture and formats
        /// it as a two-digit day, abbreviated month and four-digit year. An empty CalendarDate
        /// throws FormatException, and serializing the object also runs this getter.
        /// </summary>
        public string CalendarDateString
        {
            get { return DateTime.Parse(CalendarDate).ToString("dd MMM yyyy"); }
        }

        [Newtonsoft.Json.JsonProperty("SpecialEventId", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int SpecialEventId { get; set; } = default;

        [Newtonsoft.Json.JsonProperty("SpecialEventIsClosed", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool SpecialEventIsClosed { get; set; } = default;

        [Newtonsoft.Json.JsonProperty("SpecialEventNotes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SpecialEventNotes { get; set; } = string.Empty;

        /// <summary>
        /// The lowercase start and end keys are kept as raw strings, with no parsing or formatted
        /// view.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("start", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Start { get; set; } = string.Empty;

        [Newtonsoft.Json.JsonProperty("end", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string End { get; set; } = string.Empty;

        [Newtonsoft.Json.JsonProperty("CalendarDateNotes", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CalendarDateNotes { get; set; } = string.Empty;
    }
}
