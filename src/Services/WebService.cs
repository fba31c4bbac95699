/*
 * Each endpoint method picks a path from Constants.RESTCall, supplies values as query pairs or an
 * anonymous JSON body, and hands off to Get or Post. Both of those build a request factory for
 * Send, which adds the AuthToken header, sends through one shared HttpClient and deserialises the
 * body into the caller's envelope type. The base address, agent and token are read from
 * Preferences on every call, so a changed preference takes effect on the next request. Calls made
 * before AgentId is stored send agent 0, the preference default.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QUAVILIO.Products.Mobile.Models;
using QUAVILIO.Products.Mobile.Models.Agent;
using QUAVILIO.Products.Mobile.Models.CalendarPartition;
using QUAVILIO.Products.Mobile.Models.CalendarPartition.PtoClassificationBidRoundParticipant;
using QUAVILIO.Products.Mobile.Utilities;
using Xamarin.Essentials;

namespace QUAVILIO.Products.Mobile.Services
{
    /// <summary>
    /// The REST client of the product's web service. The address, the credentials, the agent and
    /// the session token come from the preferences. Every call returns the reply's envelope, or
    /// null when no reply came (no connection, a time-out or an answer that is not JSON): all
    /// webservice errors are handled here, and callers only test for null and Success.
    /// </summary>
    public class WebService
    {
        /// <summary>
        /// Shared by every instance and call. A request that runs past 30 seconds is cancelled with
        /// TaskCanceledException, which Send turns into null.
        /// </summary>
        static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// Built as address + ":" + port + site; for example, address A, port 8080 and site /svc
        /// give "A:8080/svc", and each endpoint path is appended to that. The port default is the
        /// string "0".
        /// </summary>
        static string BaseAddress =>
            Preferences.Get("ServiceAddress", string.Empty) + ":" + Preferences.Get("Port", "0") + Preferences.Get("Site", string.Empty);

        /// <summary>
        /// Read fresh on every use. It is 0 when no agent is stored, and that 0 is then sent.
        /// </summary>
        static int AgentId => Preferences.Get("AgentId", 0);

        #region Sign-in

        public Task<VersionRoot> GetVersion() => Get<VersionRoot>(Constants.RESTCall.Version);

        /// <summary>
        /// Both sign-in calls post the same credential body and differ only in the endpoint path.
        /// </summary>
        public async Task<AuthenticateRoot> PostAuthenticate() => await Post<AuthenticateRoot>(Constants.RESTCall.Authenticate, await Credentials());

        public async Task<AuthenticateRoot> PostAuthenticateEx() => await Post<AuthenticateRoot>(Constants.RESTCall.AuthenticateEx, await Credentials());

        /// <summary>
        /// The password, kept in the device's secure storage, leaves the device encrypted; the
        /// AuthString identifies the app.
        /// </summary>
        static async Task<object> Credentials() => new
        {
            UserName = Preferences.Get("UserName", string.Empty),
            Password = new Cryptography().EncryptBase64(await SecureStorage.GetAsync("Password") ?? string.Empty),
            Constants.Config.AuthString
        };

        /// <summary>
        /// Uses the agentId argument rather than the stored AgentId preference.
        /// </summary>
        public Task<RAP> GetAgentRAP(int currentRAPId, int eligibilityType, int eligibilityItem, int agentId) =>
            Get<RAP>(Constants.RESTCall.AgentRAP, ("rapId", currentRAPId), ("eligibilityTypeId", eligibilityType), ("eligibilityItemId", eligibilityItem), ("agentId", agentId));

        /// <summary>
        /// The anonymous object's property names become the JSON keys, so renaming one changes what
        /// the server receives. TransactionType is fixed to Upsert.
        /// </summary>
        public Task<JsonModelRoot> PostAgentMobileDevice(Guid deviceGuid, string platform, string model, string manufacturer, string deviceName, string idiom, bool isActive) =>
            Post<JsonModelRoot>(Constants.RESTCall.AgentMobileDevice, new
            {
                AgentId,
                DeviceGuid = deviceGuid,
                Platform = platform,
                Model = model,
                Manufacturer = manufacturer,
                Name = deviceName,
                Idiom = idiom,
                IsActive = isActive,
                TransactionType = Constants.GenericCRUDTransactionTypes.Upsert
            });

        public Task<MobileCapabilitiesRoot> GetMobileCapabilities() => Get<MobileCapabilitiesRoot>(Constants.RESTCall.MobileCapabilities, ("agentId", AgentId));

        #endregion

        #region Agent

        public Task<Agent> GetAgent() => Get<Agent>(Constants.RESTCall.Agent, ("agentId", AgentId));

        public Task<AgentImage> GetAgentImage() => Get<AgentImage>(Constants.RESTCall.AgentImage, ("agentId", AgentId));

        /// <summary>
        /// The raw bytes travel as a Base64 string inside the JSON body, beside the agent and the
        /// content type.
        /// </summary>
        public Task<AgentImageApprovalQueue> PostAgentImage(byte[] image, string contentType) =>
            Post<AgentImageApprovalQueue>(Constants.RESTCall.AgentImageApprovalQueue, new { AgentId, ImageData = Convert.ToBase64String(image), ContentType = contentType });

        /// <summary>
        /// The values go as the caller's strings, with no conversion.
        /// </summary>
        public Task<ScheduleCheckin> PostAgentScheduleCheckin(string exceptionTypeId, string lateMinutes, string explanation, string checkinStatus) =>
            Post<ScheduleCheckin>(Constants.RESTCall.AbsenteeCheckIn, new
            {
                AgentId,
                ExceptionTypeId = exceptionTypeId,
                LateMinutes = lateMinutes,
                Explanation = explanation,
                CheckinStatus = checkinStatus
            });

        #endregion

        #region Schedules

        public Task<EventTypeRoot> GetEventTypes() => Get<EventTypeRoot>(Constants.RESTCall.EventTypes, ("agentId", AgentId));

        /// <summary>
        /// daysToAdd is an offset from start. For example, a start day D with 6 gives endDate D +
        /// 6, a seven-day span, and the same applies to the adherence call below.
        /// </summary>
        public Task<ScheduleSummaryRoot> GetScheduleSummary(DateTime start, int daysToAdd) =>
            Get<ScheduleSummaryRoot>(Constants.RESTCall.ScheduleSummary, DateRange(start, daysToAdd));

        public Task<ScheduleAdherenceRoot> GetScheduleAdherence(DateTime start, int daysToAdd) =>
            Get<ScheduleAdherenceRoot>(Constants.RESTCall.ScheduleAdherence, DateRange(start, daysToAdd));

        /// <summary>
        /// The days from start to start + daysToAdd, both included.
        /// </summary>
        static (string, object)[] DateRange(DateTime start, int daysToAdd) => new (string, object)[]
        {
            ("agentId", AgentId),
            ("startDate", start.ToString(Constants.Date.yyyyMMdd)),
            ("endDate", start.AddDays(daysToAdd).ToString(Constants.Date.yyyyMMdd))
        };

        #endregion

        #region Memos, notifications and hot news

        public Task<MemoRoot> GetMemos() => Get<MemoRoot>(Constants.RESTCall.Memo, ("agentId", AgentId));

        /// <summary>
        /// Besides the stored agent, only the memo id is sent, and the reply is read as the bare
        /// envelope.
        /// </summary>
        public Task<JsonModelRoot> PostMemoDismiss(int memoId) => Post<JsonModelRoot>(Constants.RESTCall.MemoDismiss, new { AgentId, MemoId = memoId });

        public Task<NotificationRoot> GetNotifications() => Get<NotificationRoot>(Constants.RESTCall.Notification, ("agentId", AgentId));

        /// <summary>
        /// Accept and decline post the same shape to different paths, with Accepted set to true or
        /// false. Dismiss omits Accepted.
        /// </summary>
        public Task<MobileMessageResponseRoot> PostNotificationAccept(int mobileNotificationId) =>
            Post<MobileMessageResponseRoot>(Constants.RESTCall.NotificationAccept, new { AgentId, MobileNotificationId = mobileNotificationId, Accepted = true });

        public Task<MobileMessageResponseRoot> PostNotificationDecline(int mobileNotificationId) =>
            Post<MobileMessageResponseRoot>(Constants.RESTCall.NotificationDecline, new { AgentId, MobileNotificationId = mobileNotificationId, Accepted = false });

        public Task<MobileMessageResponseRoot> PostNotificationDismiss(int mobileNotificationId) =>
            Post<MobileMessageResponseRoot>(Constants.RESTCall.NotificationDismiss, new { AgentId, MobileNotificationId = mobileNotificationId });

        public Task<HotNewsRoot> GetHotNews() => Get<HotNewsRoot>(Constants.RESTCall.HotNews, ("agentId", AgentId));

        #endregion

        #region Time off

        public Task<TimeOffRoot> GetTimeOff() => Get<TimeOffRoot>(Constants.RESTCall.TimeOff, ("agentId", AgentId));

        /// <summary>
        /// The weekdays go in the order of the arguments: IncludeDayOfWeek1 is Sunday.
        /// </summary>
        public Task<SingleRecurringEventRoot> PostTimeOffRequest(int exceptionTypeId, DateTime start, DateTime end, string explanation, bool sun, bool mon, bool tue, bool wed, bool thu, bool fri, bool sat) =>
            Post<SingleRecurringEventRoot>(Constants.RESTCall.TimeOffPost, new
            {
                AgentId,
                ExceptionTypeId = exceptionTypeId,
                StartDate = start.ToString(Constants.Date.yyyyMMddHHmmss),
                EndDate = end.ToString(Constants.Date.yyyyMMddHHmmss),
                Description = explanation,
                IncludeDayOfWeek1 = sun,
                IncludeDayOfWeek2 = mon,
                IncludeDayOfWeek3 = tue,
                IncludeDayOfWeek4 = wed,
                IncludeDayOfWeek5 = thu,
                IncludeDayOfWeek6 = fri,
                IncludeDayOfWeek7 = sat,
                TransactionType = Constants.GenericCRUDTransactionTypes.Insert
            });

        public Task<PtoPolicy> GetPtoPolicy() => Get<PtoPolicy>(Constants.RESTCall.PtoPolicy, ("agentId", AgentId));

        /// <summary>
        /// Shares its path with the overload above. The two differ only in the query name and in
        /// the envelope type they deserialise into.
        /// </summary>
        public Task<PtoPolicy_Id> GetPtoPolicy(int policyId) => Get<PtoPolicy_Id>(Constants.RESTCall.PtoPolicy, ("policyId", policyId));

        public Task<PublishedAccrualCalendar_AccrualPeriodsList> GetPublishedAccrualCalendar(int listOption, int activityId) =>
            Get<PublishedAccrualCalendar_AccrualPeriodsList>(Constants.RESTCall.PublishedAccrualCalendar, ("listOption", listOption), ("activityId", activityId), ("agentId", AgentId));

        /// <summary>
        /// Adds fromDate before agentId. Query pairs appear in the URL in the order they are
        /// passed.
        /// </summary>
        public Task<PublishedAccrualCalendar_TotalsByActivity> GetPublishedAccrualCalendar(int listOption, int activityId, string accrualPeriodStart) =>
            Get<PublishedAccrualCalendar_TotalsByActivity>(Constants.RESTCall.PublishedAccrualCalendar, ("listOption", listOption), ("activityId", activityId), ("fromDate", accrualPeriodStart), ("agentId", AgentId));

        /// <summary>
        /// Selects, through a list-option constant, the calendars the stored agent takes part in.
        /// </summary>
        public Task<CalendarEvent> GetCalendarPartitionCalendarsForParticipant() =>
            Get<CalendarEvent>(Constants.RESTCall.CalendarPartition, ("listOption", Constants.PTO.CalendarListOptionTypes.CalendarsForParticipant), ("agentId", AgentId));

        public Task<CalendarPartition> GetCalendarPartition(int calendarId) =>
            Get<CalendarPartition>(Constants.RESTCall.CalendarPartition, ("calendarId", calendarId));

        public Task<CalendarPartitionTimeOffRule> GetCalendarPartitionTimeOffRule(int calendarId, int timeOffRuleId) =>
            Get<CalendarPartitionTimeOffRule>(Constants.RESTCall.CalendarPartitionTimeOffRule, ("calendarId", calendarId), ("timeOffRuleId", timeOffRuleId));

        public Task<BidRoundParticipantAvailablePTO> GetCalendarPartitionPtoClassificationBidRoundParticipant_BidRoundParticipantAvailablePTO(int bidRoundId) =>
            Get<BidRoundParticipantAvailablePTO>(Constants.RESTCall.CalendarPartitionPtoClassificationBidRoundParticipant, ("bidRoundId", bidRoundId), ("agentId", AgentId));

        #endregion

        #region HTTP

        /// <summary>
        /// Joins name=value pairs with "&amp;"; for example, ("agentId", 7) and ("listOption", 2)
        /// give "?agentId=7&amp;listOption=2". When no pairs are given, the "?" is dropped.
        /// </summary>
        static Task<T> Get<T>(string path, params (string Name, object Value)[] query) where T : JsonModelRoot
        {
            // Each value goes through ToString and then percent-escaping, so a space becomes %20.
            // A null value throws NullReferenceException here, outside Send's catch, so the caller
            // gets the exception rather than null.
            string queryString = string.Join("&", query.Select(q => q.Name + "=" + Uri.EscapeDataString(q.Value.ToString())));
            // The request is created inside a factory, so a malformed address raises its error
            // within Send's try and comes back as null.
            return Send<T>(() => new HttpRequestMessage(HttpMethod.Get, BaseAddress + path + (queryString.Length > 0 ? "?" + queryString : string.Empty)));
        }

        /// <summary>
        /// The body is serialised only when Send calls the factory, using Newtonsoft's default
        /// settings.
        /// </summary>
        static Task<T> Post<T>(string path, object body) where T : JsonModelRoot =>
            Send<T>(() => new HttpRequestMessage(HttpMethod.Post, BaseAddress + path)
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            });

        /// <summary>
        /// Sends the request with the session token and reads the envelope; null when no reply came.
        /// </summary>
        static async Task<T> Send<T>(Func<HttpRequestMessage> createRequest) where T : JsonModelRoot
        {
            try
            {
                // Disposing the request also disposes its StringContent.
                using (HttpRequestMessage request = createRequest())
                {
                    // Sent on every call, sign-in included. An empty string goes when no token is
                    // stored.
                    request.Headers.Add("AuthToken", Preferences.Get("AuthToken", string.Empty));
                    // The status code is not checked. An error reply with a JSON body is still
                    // deserialised and returned, so callers go by the envelope's Success.
                    using (HttpResponseMessage response = await Client.SendAsync(request))
                    {
                        // An empty body deserialises to null. A body that is not JSON throws a
                        // JsonException, which the catch below turns into null.
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    }
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException || ex is JsonException
                                       || ex is UriFormatException || ex is InvalidOperationException)
            {
                // Only the listed exception types become null; any other exception propagates to
                // the caller.
                return null;
            }
        }

        #endregion
    }
}
