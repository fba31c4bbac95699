using System;
using System.Collections.Generic;

namespace QUAVILIO.Products.Mobile
{
    /// <summary>
    /// Lookup tables and codes shared across the app. Most values are strings or ints that are
    /// compared by value, so changing one changes what is sent or matched.
    /// </summary>
    public static class Constants
    {
		/// <summary>
		/// Lookup table used to translate roles into friendly strings.
		/// </summary>
		public static readonly Dictionary<int, string> Roles = new Dictionary<int, string>()
		{
			{(int)RoleNumber.Agent, "Agent"},
			{(int)RoleNumber.Supervisor, "Supervisor"},
			{(int)RoleNumber.Scheduler, "Scheduler"},
			{(int)RoleNumber.Administrator, "Administrator"},
			{(int)RoleNumber.Superuser, "Superuser"}
		};
		/// <summary>
		/// Roles is keyed by the int value of these members. A new member needs an entry there, or
		/// indexing Roles with it throws KeyNotFoundException.
		/// </summary>
		public enum RoleNumber
		{
			Agent = 100,
			Supervisor = 200,
			Scheduler = 300,
			Administrator = 400,
			Superuser = 1000
		}
		/// <summary>
		/// The NoficationFetch intervals are in milliseconds: 5 × 60 × 1000 = 300000. NotConfigured
		/// (-1) and Disabled (0) share the same int setting and sit below every real interval.
		/// </summary>
		public static class Config
        {
			/// <summary>
			/// Authentication string used when authenticating to the WebService
			/// </summary>
            public const string AuthString = "YOUR_AUTH_STRING";

			/// <summary>
			/// String that should be at the beginning and end of the QR Code JSON
			/// </summary>
			public const string QRHeaderFooter = "QUAVILIOCommunityMobileAppConfig";

			/// <summary>
			/// Configuration values related to Azure Push Notifications
			/// </summary>
			public static class AzurePushNotifications
            {
				/// <summary>
				/// The configured notification channel name.
				/// </summary>
                public static string NotificationChannelName
                {
                    // Settable so the value can be replaced at run time; the initializer is only
                    // the starting value.
                    get;
                    set;
                } = "QUAVILIONotifyChannel";


                /// <summary>
                /// The notification hub name for azure push notifications
                /// </summary>
				public static string NotificationHubName
				{
					get;
					set;
				} = "QUAVILIOPushHub";

				/// <summary>
				/// The notification listener/connection string azure push notifications
				/// </summary>
				public static string ListenConnectionString
				{
					get;
					set;
				} = "Endpoint=sb://YOUR_NAMESPACE.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_KEY_HERE";


				/// <summary>
				/// The fcm template body.
				/// </summary>
				public static string FCMTemplateBody
				{
					// $(messageParam) is a Notification Hubs template expression, filled from the
					// messageParam property of a send. FCM receives it under data.message.
					get;
					set;
				} = "{\"data\":{\"message\":\"$(messageParam)\"}}";
				/// <summary>
				/// The apn template body.
				/// </summary>
				public static string APNTemplateBody
				{
					// For APNs the same parameter becomes the aps alert, sent as a plain string.
					get;
					set;
				} = "{\"aps\":{\"alert\":\"$(messageParam)\"}}";
			}

			/// <summary>
			/// Configuration values related to Notification Fetching
			/// </summary>
			public static class NoficationFetch
			{
				/// <summary>
				/// Indicates that notifications are not yet configured for this Agent
				/// </summary>
				public const int NotConfigured = -1;

				/// <summary>
				/// Indicates that notifications are disabled for this agent
				/// </summary>
				public const int Disabled = 0;

				/// <summary>
				/// Configures the time to check for new notifications as FIVE minutes
				/// </summary>
				public const int FiveMinutes = 300000;

				/// <summary>
				/// Configures the time to check for new notifications as TEN minutes
				/// </summary>
				public const int TenMinutes = 600000;

				/// <summary>
				/// Configures the time to check for new notifications as FIFTEEN minutes
				/// </summary>
				public const int FifteenMinutes = 900000;

			}
        }

		/// <summary>
		/// Login passes GeneralEligibilityItems and RestrictedMobileLogin from here to GetAgentRAP,
		/// so their numbers must match what the server expects.
		/// </summary>
		public static class AgentRAP
		{
			/// <summary>
			/// Features restricted by the Application Restricted Activity Period
			/// </summary>
			public static class AlmanacRAPEligibilityItems
			{
				/// <summary>
				/// Restricted via mobile application login
				/// </summary>
				public const int RestrictedApplicationLogin = 1;

				/// <summary>
				/// Restricted via member mobile app login
				/// </summary>
				public const int RestrictedMobileLogin = 2;

				/// <summary>
				/// Restricted via member mobile app time off request by request date
				/// </summary>
				public const int RestrictedTimeOffRequestByRequestDate = 3;

				/// <summary>
				/// Restricted via member mobile app time off request by event date
				/// </summary>
				public const int RestrictedTimeOffRequestByEventDate = 4;

				/// <summary>
				/// Restricted via mobile application absentee check in
				/// </summary>
				public const int RestrictedApplicationCheckin = 5;

				/// <summary>
				/// Restricted via member mobile app late check in
				/// </summary>
				public const int RestrictedMobileLateCheckin = 6;

				/// <summary>
				/// Restricted via member mobile app out for unscheduled/sick check in
				/// </summary>
				public const int RestrictedMobileOutCheckin = 7;
			}

			/// <summary>
			/// The type selects which group of eligibility items an item number belongs to.
			/// </summary>
			public static class AlmanacRAPEligibilityTypes
			{
				public const int GeneralEligibilityItems = 1;

				public const int ASAPEligibilityItems = 2;

				public const int ASAMEligibilityItems = 3;

				public const int ScheduleTransactionsEligibility = 4;

			}
		}

		/// <summary>
		/// Status codes are kept as strings and compare by exact text, so "5" and "05" differ.
		/// </summary>
		public static class CheckInStatus
		{
			public const string Late = "5";

			public const string Sick_Absent = "6";
		}

		/// <summary>
		/// Custom DateTime format strings. MM is month and mm is minutes; HH is the 24-hour clock.
		/// </summary>
		public static class Date
		{
			public const string yyyyMMdd = "yyyy-MM-dd";

			public const string yyyyMMddHHmmss = "yyyy-MM-dd HH:mm:ss";

			public const string yyyyMMddHHmm = "yyyy-MM-dd HH:mm";
		}

		/// <summary>
		/// Codes are strings and are not contiguous: Upsert is "12". Do not derive one from another
		/// by arithmetic.
		/// </summary>
		public static class GenericCRUDTransactionTypes
		{
			public const string Unknown = "0";

			public const string Insert = "1";

			public const string Update = "2";

			public const string Delete = "3";

			public const string MoveUp = "4";

			public const string MoveDown = "5";

			public const string Replicate = "6";

			public const string Toggle = "7";

			public const string Upsert = "12";
		}

		/// <summary>
		/// List option ids are sent as ints. Each nested class numbers its own options
		/// independently.
		/// </summary>
		public static class PTO
		{
			public static class CalendarListOptionTypes
			{
				public const int Unknown = 0;
				public const int ClassificationsIncluded = 1;
				public const int ClassificationsNotIncluded = 2;
				public const int Participants = 3;
				public const int IneligibleClassifications = 4;
				public const int AccruedHoursReport = 5;
				public const int CalendarTransactionReport = 6;
				public const int EligibleLegacyTimeOffRules = 7;
				public const int CalendarsForParticipant = 8;
				public const int PTORequestsByCalendarId = 9;
				public const int PTODailyBalanceByCalendarId = 10;
				public const int PTODailyBalanceTaskListByCalendarId = 11;
			}

			public static class PublishedAccrualCalendarListOptions
			{
				public const int TotalsByActivity = 0;

				public const int TotalsByPtoPolicy = 1;


				public const int TotalsByClassification = 2;


				public const int TotalsForParticipants = 3;

				public const int AccrualPeriodsList = 4;


				public const int UnassignedParticipants = 5;

				public const int TotalsForAccrualTransactionType = 6;
			}

			public static class TimeOffRules
			{
				public const int Blackout = 1;
				public const int Brownout = 2;
				public const int MinimumRequest = 3;
			}
		}

		/// <summary>
		/// Upper-case GUID text. Login upper-cases the edition returned by the server, so these
		/// must stay upper-case for comparisons to match.
		/// </summary>
		public static class ProductEditions
		{
			public const string EssentialsEdition = "A69F1CFF-6545-4B66-AF16-6F39C8007226";
			public const string EnterpriseEdition = "5541B32D-F559-40F3-B567-BC9E8F77FE07";
		}
		/// <summary>
		/// Relative API paths. Some names share one path (Memo and MemoDismiss, NotificationAccept
		/// and NotificationDecline), so a path alone does not identify the action. Version uses a
		/// lower-case path.
		/// </summary>
		public static class RESTCall
		{
			public const string AbsenteeCheckIn = "/api/AgentScheduleCheckin";

			public const string Agent = "/api/Agent";

			public const string AgentImage = "/api/AgentImage";

			public const string AgentImageApprovalQueue = "/api/AgentImageApprovalQueue";

			public const string AgentMobileDevice = "/api/AgentMobileDevice";

			public const string AgentRAP = "/api/AgentRestrictedActivityPeriodInterval";

			public const string Authenticate = "/api/Authenticate";

			public const string AuthenticateEx = "/api/AuthenticateEx";

			public const string CalendarPartition = "/api/CalendarPartition";

			public const string CalendarPartitionCalendarEvent = "/api/CalendarPartitionCalendarEvent";

			public const string CalendarPartitionClassificationBidRound = "/api/CalendarPartitionClassificationBidRound";

			public const string CalendarPartitionPtoClassificationBidRoundParticipant = "/api/CalendarPartitionPtoClassificationBidRoundParticipant";

			public const string CalendarPartitionTimeOffRule = "/api/CalendarPartitionTimeOffRule";

			public const string EventTypes = "/api/EventType";

			public const string HotNews = "/api/HotNewsMessages";

			public const string Memo = "/api/Memo";

			public const string MemoDismiss = "/api/Memo";

			public const string MobileCapabilities = "/api/MobileCapabilities";

			public const string Notification = "/api/MobileNotification";

			public const string NotificationAccept = "/api/MobileMessageResponse";

			public const string NotificationDecline = "/api/MobileMessageResponse";

			public const string NotificationDismiss = "/api/MobileNotification";

			public const string PtoPolicy = "/api/PtoPolicy";

			public const string PublishedAccrualCalendar = "/api/PublishedAccrualCalendar";

			public const string ScheduleAdherence = "/api/AgentScheduleAdherence";

			public const string ScheduleSummary = "/api/PublishedAgentScheduleSummary";

			public const string TimeOff = "/api/PublishedEventsByAgent";

			public const string TimeOffPost = "/api/SingleRecurringEvent";

			public const string Version = "/api/version";
		}
		/// <summary>
		/// Compared as exact, case-sensitive text.
		/// </summary>
		public static class TimeOffStatus
		{
			public const string Approved = "Approved";
			public const string Denied = "Denied";
			public const string Pending = "Pending";
		}
		/// <summary>
		/// Settings holds string values for the web service configuration.
		/// </summary>
		public static class UI
		{
			public const string ForumURL = "https://support.example";

			public const string PrivacyURL = "https://privacy.example/privacy-policy";
			/// <summary>
			/// Port is kept as text. Login reads the Port preference with int.Parse outside any
			/// try, so a stored port must be digits only. A value of "0" counts as not configured.
			/// </summary>
			public static class Settings
			{
				public const string Password = "123456";
				public const string Port = "8080";
				public const string ServiceAddress = "http://community.domain.com";
				public const string Site = "/CommunityWebApi";
			}
		}
		/// <summary>
		/// Compared against the stored NumericBuildVersion. Some checks use &gt; and others use
		/// &gt;=. A build exactly equal to ProductionEditionMinimum, WebServiceAuthTokenMinimum or
		/// PushDeviceMinimum does not qualify, while one equal to AgentRAPMinimum or
		/// MobileCapabilitiesMinimum does. All values must stay below int.MaxValue (2147483647).
		/// </summary>
		public static class Versions
		{
			/// <summary>
			/// The minimum API version to support HotNews
			/// </summary>
			public const int HotNewsMinimum = 4261640;


			/// <summary>
			/// The minimum API version to support the Agent Image Upload
			/// </summary>
			public const int AgentImageMinimum = 4261640;
			/// <summary>
			/// The minimum API version to support the Absentee Check In
			/// </summary>
			public const int AbsenteeCheckInMinimum = 402000300;
			/// <summary>
			/// The minimum API version to support the Late Check In
			/// </summary>
			public const int LateCheckInMinimum = 402000300;
			/// <summary>
			/// The minimum API version to support the Web Service Auth Token
			/// </summary>
			public const int WebServiceAuthTokenMinimum = 403000000;
			/// <summary>
			/// The minimum API version to support the Scan QR Code function
			/// </summary>
			public const int ScanQRCodeMinimum = 404000000;
			/// <summary>
			/// The minimum API version to support the Push Notifications
			/// </summary>
			public const int PushDeviceMinimum = 404000000;
			/// <summary>
			/// The minimum API version to support the Multiple Production Editions
			/// </summary>
			public const int ProductionEditionMinimum = 404000000;
			/// <summary>
			/// The minimum version that the mobile app requires to select mobile features to enable;
			/// </summary>
			public const int MobileCapabilitiesMinimum = 443231034;
			/// <summary>
			/// The minimum API version to enable photo uploading in the mobile app settings;
			/// </summary>
			public const int AgentPhotoUploadMinimum = 500000000;
			/// <summary>
			/// The new RAP check requires a building release
			/// </summary>
			public const int AgentRAPMinimum = 500000000;
			/// <summary>
			/// The minimum version for supporting PTO features
			/// </summary>
			public const int PTOMinimum = 500000000;
		}
	}
}
