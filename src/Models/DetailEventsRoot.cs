/*
 * Holds one event record deserialized from JSON, with the agent, timing, location, flags,
 * exception type and review status fields. Most properties map straight to a JSON key. A few
 * read-only properties turn raw fields into display values: a formatted date, and an image name
 * and theme color chosen from the review status name. Those derived values are computed on every
 * read and are not stored. EventDate must hold a parseable date before EventDateString is read.
 */
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Forms;
using Newtonsoft.Json;
using System;

namespace QUAVILIO.Products.Mobile.Models
{
    public class DetailEventsRoot
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a JSON null is skipped instead of assigned. Value-type
        /// properties such as this int then keep their default of 0, and string properties keep
        /// their string.Empty initializer rather than becoming null.
        /// </summary>
        [JsonProperty("RecordNo", NullValueHandling = NullValueHandling.Ignore)]
		public int RecordNo { get; set; }

		[JsonProperty("AgentId", NullValueHandling = NullValueHandling.Ignore)]
		public int AgentId { get; set; }

		[JsonProperty("AgentName", NullValueHandling = NullValueHandling.Ignore)]
		public string AgentName { get; set; } = string.Empty;

		[JsonProperty("ExceptionId", NullValueHandling = NullValueHandling.Ignore)]
		public int ExceptionId { get; set; }

		[JsonProperty("IntervalId", NullValueHandling = NullValueHandling.Ignore)]
		public int IntervalId { get; set; }

		[JsonProperty("EventDate", NullValueHandling = NullValueHandling.Ignore)]
		public string EventDate { get; set; } = string.Empty;
		/// <summary>
		/// Parses EventDate with the current culture on each read and formats it as the full month
		/// name, a two-digit day and a four-digit year. The empty default, or any unparseable text,
		/// makes DateTime.Parse throw a FormatException.
		/// </summary>
		public string EventDateString 
		{
			get
			{
				return DateTime.Parse(EventDate).ToString("MMMM dd, yyyy");
			}
		}

        [JsonProperty("Duration", NullValueHandling = NullValueHandling.Ignore)]
		public double Duration { get; set; }

		[JsonProperty("AllDay", NullValueHandling = NullValueHandling.Ignore)]
		public bool AllDay { get; set; }

        [JsonProperty("Location", NullValueHandling = NullValueHandling.Ignore)]
		public string Location { get; set; } = string.Empty;

        [JsonProperty("Description", NullValueHandling = NullValueHandling.Ignore)]
		public string Description { get; set; } = string.Empty;

		/// <summary>
		/// Locked here, and Priority and ConstrainedByWork below, arrive as strings, while their
		/// Default counterparts are bool and int, so the two sets cannot be compared without
		/// converting.
		/// </summary>
		[JsonProperty("Locked", NullValueHandling = NullValueHandling.Ignore)]
		public string Locked { get; set; } = string.Empty;

		[JsonProperty("Priority", NullValueHandling = NullValueHandling.Ignore)]
		public string Priority { get; set; } = string.Empty;

		[JsonProperty("DefaultLocked", NullValueHandling = NullValueHandling.Ignore)]
		public bool DefaultLocked { get; set; }

		[JsonProperty("DefaultPriority", NullValueHandling = NullValueHandling.Ignore)]
		public int DefaultPriority { get; set; }

		[JsonProperty("DefaultConstrainedByWork", NullValueHandling = NullValueHandling.Ignore)]
		public bool DefaultConstrainedByWork { get; set; }

		[JsonProperty("Paid", NullValueHandling = NullValueHandling.Ignore)]
		public bool Paid { get; set; }

		[JsonProperty("Work", NullValueHandling = NullValueHandling.Ignore)]
		public bool Work { get; set; }

        [JsonProperty("Queue", NullValueHandling = NullValueHandling.Ignore)]
		public bool Queue { get; set; }

		[JsonProperty("ApprovalRequired", NullValueHandling = NullValueHandling.Ignore)]
		public bool ApprovalRequired { get; set; }

		[JsonProperty("Available", NullValueHandling = NullValueHandling.Ignore)]
		public bool Available { get; set; }

		[JsonProperty("IsWorkingInterval", NullValueHandling = NullValueHandling.Ignore)]
		public bool IsWorkingInterval { get; set; }

		[JsonProperty("IsAdherenceState", NullValueHandling = NullValueHandling.Ignore)]
		public bool IsAdherenceState { get; set; }

		[JsonProperty("ConstrainedByWork", NullValueHandling = NullValueHandling.Ignore)]
		public string ConstrainedByWork { get; set; } = string.Empty;

		[JsonProperty("ExceptionTypeId", NullValueHandling = NullValueHandling.Ignore)]
		public int ExceptionTypeId { get; set; }

		[JsonProperty("ExceptionTypeName", NullValueHandling = NullValueHandling.Ignore)]
		public string ExceptionTypeName { get; set; } = string.Empty;

		[JsonProperty("ExceptionTypeDesc", NullValueHandling = NullValueHandling.Ignore)]
		public string ExceptionTypeDesc { get; set; } = string.Empty;

		[JsonProperty("Color", NullValueHandling = NullValueHandling.Ignore)]
		public string Color { get; set; } = string.Empty;

		[JsonProperty("TimeZoneId", NullValueHandling = NullValueHandling.Ignore)]
		public int TimeZoneId { get; set; }

        [JsonProperty("ExceptionCreateDate", NullValueHandling = NullValueHandling.Ignore)]
		public string ExceptionCreateDate { get; set; } = string.Empty;

		[JsonProperty("Published", NullValueHandling = NullValueHandling.Ignore)]
		public int Published { get; set; }

		[JsonProperty("MemberCount", NullValueHandling = NullValueHandling.Ignore)]
        public int MemberCount { get; set; }

		[JsonProperty("MembershipList", NullValueHandling = NullValueHandling.Ignore)]
        public string MembershipList { get; set; } = string.Empty;

		[JsonProperty("ReviewStatusId", NullValueHandling = NullValueHandling.Ignore)]
		public int ReviewStatusId { get; set; }

		[JsonProperty("ReviewStatusName", NullValueHandling = NullValueHandling.Ignore)]
		public string ReviewStatusName { get; set; } = string.Empty;

		[JsonProperty("ReviewStatusIcon", NullValueHandling = NullValueHandling.Ignore)]
		public string ReviewStatusIcon { get; set; } = string.Empty;

		/// <summary>
		/// Maps ReviewStatusName to an image file name. Pending, and any name that matches no case
		/// (including the empty default), both give the question image. Approved gives the save
		/// image and Denied gives the cancel image.
		/// </summary>
		public string ReviewStatusImage
		{
			get
			{
				switch (ReviewStatusName)
				{
					// Case labels must be compile-time constants, so Constants.TimeOffStatus
					// members used here have to stay const strings; the match is exact and
					// case-sensitive.
					case Constants.TimeOffStatus.Pending:
						return "buttonquestion.png";
					case Constants.TimeOffStatus.Approved:
						return "buttonsave.png";
					case Constants.TimeOffStatus.Denied:
						return "buttoncancel.png";
					default:
            			return "buttonquestion.png";
				}
			}
		}

		/// <summary>
		/// Chooses a background color with the same three cases as ReviewStatusImage, so each image
		/// pairs with its color. Unknown names fall back to the orange resource, like Pending.
		/// </summary>
		public Xamarin.Forms.Color ReviewStatusImageBackground
		{
			get
			{
				switch (ReviewStatusName)
				{
					case Constants.TimeOffStatus.Pending:
						// The unboxing cast requires that the theme resource resolves to a
						// Xamarin.Forms.Color. A missing key or another type throws when this
						// property is read.
						return (Xamarin.Forms.Color)ThemeManager.GetResourceValue("QUAVILIOOrange");
					case Constants.TimeOffStatus.Approved:
						return (Xamarin.Forms.Color)ThemeManager.GetResourceValue("SaveColorBackground");
					case Constants.TimeOffStatus.Denied:
						return (Xamarin.Forms.Color)ThemeManager.GetResourceValue("CancelColorBackground");
					default:
            			return (Xamarin.Forms.Color)ThemeManager.GetResourceValue("QUAVILIOOrange");
				}
			}
		}

		/// <summary>
		/// Filter indexes are deserialized like the other fields; nothing in this class derives a
		/// value from them.
		/// </summary>
		[JsonProperty("AgentFilterIndex", NullValueHandling = NullValueHandling.Ignore)]
		public int AgentFilterIndex { get; set; }

		[JsonProperty("LocationFilterIndex", NullValueHandling = NullValueHandling.Ignore)]
		public int LocationFilterIndex { get; set; }
    }
}
