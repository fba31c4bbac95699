// Stand-in for the product's web server (not available here): every route the app's WebService
// calls, under /CommunityWebApi. Its data is seeded from data.json and lives in memory, so what a
// POST adds or removes shows in later GETs. It checks what the real server checks: the AuthString,
// the user name and the decrypted password, the AuthToken of the session on every later call, the
// agent and the required fields. Every answer is HTTP 200 with the envelope {Success, Message, Data}.
// Start: dotnet run --project stubs/WebApi -- --urls http://127.0.0.1:8080
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

StandInServer.Create(args).Run();

public static class StandInServer
{
    /// <summary>Builds the server with a fresh copy of the data; args as for any ASP.NET program (--urls).</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        new Routes(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!.AsObject())
            .Map(app.MapGroup("/CommunityWebApi/api"));
        return app;
    }
}

class Routes(JsonObject data)
{
    const string Day = "yyyy-MM-dd", Stamp = "yyyy-MM-ddTHH:mm:ss";
    readonly Dictionary<string, (JsonObject Agent, DateTime LoginTime)> sessions = new();
    readonly JsonArray devices = new(), photoQueue = new(), checkins = new(), responses = new();
    int nextRecordNo = 100;

    JsonArray Array(string name) => data[name]!.AsArray();
    static IResult Ok(object? value = null, string message = "") => Results.Json(new { Success = true, Message = message, Data = value });
    static IResult Refuse(string message) => Results.Json(new { Success = false, Message = message });
    static string? Text(JsonObject? o, string name) => o?[name]?.ToString();
    static int? Number(string? text) => int.TryParse(text, out var n) ? n : null;
    static DateTime? Date(string? text, string format) =>
        DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
    static JsonObject? Find(JsonArray items, string key, int? id) => items.OfType<JsonObject>().FirstOrDefault(i => Number(Text(i, key)) == id);
    static JsonArray Copy(IEnumerable<JsonNode?> items) => new(items.Select(i => i?.DeepClone()).ToArray());
    static async Task<JsonObject?> Body(HttpContext c)
    {
        try { return (await JsonNode.ParseAsync(c.Request.Body, new JsonNodeOptions { PropertyNameCaseInsensitive = true })) as JsonObject; }
        catch (System.Text.Json.JsonException) { return null; }
    }

    /// <summary>The session's agent; every call but the version and the sign-in needs its token.</summary>
    IResult Signed(HttpContext c, Func<JsonObject, IResult> handle) =>
        sessions.TryGetValue(c.Request.Headers["AuthToken"].ToString(), out var session)
            ? handle(session.Agent) : Refuse("Not authorised: sign in again.");

    /// <summary>As Signed, for calls about one agent: the agentId (query) or AgentId (body) must be the session's.</summary>
    IResult ForAgent(HttpContext c, JsonObject? body, Func<JsonObject, IResult> handle) => Signed(c, agent =>
    {
        int? asked = body != null ? Number(Text(body, "AgentId")) : Number(c.Request.Query["agentId"]);
        if (asked == null) return Refuse("AgentId is required.");
        return asked == Number(Text(agent, "AgentId")) ? handle(agent) : Refuse("Not authorised for this agent.");
    });

    public void Map(RouteGroupBuilder api)
    {
        api.MapGet("/version", () => Ok(data["version"]!.DeepClone()));
        api.MapPost("/Authenticate", async Task<IResult> (HttpContext c) => Authenticate(await Body(c)));
        api.MapPost("/AuthenticateEx", async Task<IResult> (HttpContext c) => Authenticate(await Body(c)));

        api.MapGet("/AgentRestrictedActivityPeriodInterval", (HttpContext c) => ForAgent(c, null, agent =>
        {
            var q = c.Request.Query;
            var period = Array("restrictedActivityPeriods").OfType<JsonObject>().FirstOrDefault(p =>
                Number(Text(p, "RapId")) == Number(q["rapId"]) && Number(Text(p, "AgentId")) == Number(q["agentId"])
                && Number(Text(p, "EligibilityTypeId")) == Number(q["eligibilityTypeId"]) && Number(Text(p, "EligibilityItemId")) == Number(q["eligibilityItemId"]));
            return Ok(new { Eligible = period == null || (bool)period["Eligible"]! });
        }));

        api.MapPost("/AgentMobileDevice", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent =>
        {
            if (string.IsNullOrEmpty(Text(b, "DeviceGuid")) || string.IsNullOrEmpty(Text(b, "Platform")))
                return Refuse("DeviceGuid and Platform are required.");
            devices.Add(b!.DeepClone());
            return Ok(new { DeviceGuid = Text(b, "DeviceGuid") });
        }); });

        api.MapGet("/MobileCapabilities", (HttpContext c) => ForAgent(c, null, agent =>
        {
            var capabilities = data["capabilities"]!.DeepClone().AsObject();
            capabilities["AgentId"] = Number(Text(agent, "AgentId"));
            return Ok(capabilities);
        }));

        api.MapGet("/Agent", (HttpContext c) => ForAgent(c, null, agent => Ok(new
        {
            AgentId = Number(Text(agent, "AgentId")),
            ActivityId = Number(Text(agent, "ActivityId")),
            FullName = Text(agent, "FullName"),
            Title = Text(agent, "Title"),
            EmailAddress = Text(agent, "EmailAddress"),
            HireDate = Text(agent, "HireDate"),
            LoginTime = sessions[c.Request.Headers["AuthToken"].ToString()].LoginTime.ToString(Stamp)
        })));

        api.MapGet("/AgentImage", (HttpContext c) => ForAgent(c, null, agent => Ok(new { ImageData = Text(agent, "ImageData") })));

        api.MapPost("/AgentImageApprovalQueue", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent =>
        {
            if (string.IsNullOrEmpty(Text(b, "ImageData")) || string.IsNullOrEmpty(Text(b, "ContentType")))
                return Refuse("ImageData and ContentType are required.");
            try { Convert.FromBase64String(Text(b, "ImageData")!); }
            catch (FormatException) { return Refuse("ImageData is not a valid image."); }
            photoQueue.Add(b!.DeepClone());
            return Ok(null, "The photo is waiting for approval.");
        }); });

        api.MapPost("/AgentScheduleCheckin", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent => Checkin(agent, b!)); });

        api.MapGet("/EventType", (HttpContext c) => ForAgent(c, null, agent => Ok(Copy(Array("eventTypes")))));
        api.MapGet("/PublishedAgentScheduleSummary", (HttpContext c) => ForAgent(c, null, agent => InRange(c, ScheduleSummary)));
        api.MapGet("/AgentScheduleAdherence", (HttpContext c) => ForAgent(c, null, agent => InRange(c, days => ScheduleAdherence(agent, days))));

        api.MapGet("/Memo", (HttpContext c) => ForAgent(c, null, agent => Ok(Copy(Mine(Array("memos"), "AgentId", agent)))));
        api.MapPost("/Memo", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent =>
            Remove(Array("memos"), "MemoId", Number(Text(b, "MemoId")), "AgentId", agent) ? Ok() : Refuse("Memo not found.")); });

        api.MapGet("/MobileNotification", (HttpContext c) => ForAgent(c, null, agent => Ok(Copy(Mine(Array("notifications"), "RecipientId", agent)))));
        api.MapPost("/MobileNotification", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent =>
        {
            var notification = Notification(b, agent);
            if (notification == null) return Refuse("Notification not found.");
            if ((bool)notification["AcceptsResponse"]!) return Refuse("This notification needs an answer: accept or decline it.");
            Array("notifications").Remove(notification);
            return Ok();
        }); });
        api.MapPost("/MobileMessageResponse", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent =>
        {
            var notification = Notification(b, agent);
            if (notification == null) return Refuse("Notification not found.");
            if (!(bool)notification["AcceptsResponse"]!) return Refuse("This notification does not take an answer.");
            if (b!["Accepted"] is not JsonValue accepted || !accepted.TryGetValue(out bool _)) return Refuse("Accepted is required.");
            responses.Add(b.DeepClone());
            Array("notifications").Remove(notification);
            return Ok();
        }); });

        api.MapGet("/HotNewsMessages", (HttpContext c) => ForAgent(c, null, agent => Ok(Copy(Array("hotNews")))));

        api.MapGet("/PublishedEventsByAgent", (HttpContext c) => ForAgent(c, null, agent => Ok(new
        {
            detailEvents = Mine(Array("timeOff"), "AgentId", agent).Select(e =>
            {
                var detail = e!.DeepClone().AsObject();
                detail["ExceptionTypeName"] = Text(Find(Array("eventTypes"), "ExceptionTypeId", Number(Text(e.AsObject(), "ExceptionTypeId"))), "Name");
                return detail;
            }).ToArray()
        })));
        api.MapPost("/SingleRecurringEvent", async Task<IResult> (HttpContext c) => { var b = await Body(c); return ForAgent(c, b, agent => TimeOffRequest(agent, b!)); });

        api.MapGet("/PtoPolicy", (HttpContext c) => c.Request.Query.ContainsKey("policyId")
            ? Signed(c, agent => Find(Array("ptoPolicies"), "PolicyId", Number(c.Request.Query["policyId"])) is { } policy
                ? Ok(policy.DeepClone()) : Refuse("Policy not found."))
            : ForAgent(c, null, agent => Ok(Copy(Array("ptoPolicies")))));

        api.MapGet("/PublishedAccrualCalendar", (HttpContext c) => ForAgent(c, null, agent =>
        {
            var q = c.Request.Query;
            if (Number(q["activityId"]) != Number(Text(agent, "ActivityId"))) return Refuse("Activity not found.");
            switch (Number(q["listOption"]))
            {
                case 4: return Ok(Copy(Array("accrualPeriods")));
                case 0:
                    return Array("accrualPeriods").OfType<JsonObject>().Any(p => Text(p, "AccrualPeriodStart") == q["fromDate"])
                        ? Ok(new { accrualSummary = new[] { data["accrualSummary"]!.DeepClone() } })
                        : Refuse("No accrual period starts on that date.");
                default: return Refuse("This list option is not supported.");
            }
        }));

        api.MapGet("/CalendarPartition", (HttpContext c) => c.Request.Query.ContainsKey("calendarId")
            ? Signed(c, agent => Find(Array("calendarPartitions"), "CalendarId", Number(c.Request.Query["calendarId"])) is { } partition
                ? Ok(partition.DeepClone()) : Refuse("Calendar not found."))
            : ForAgent(c, null, agent => Number(c.Request.Query["listOption"]) == 8
                ? Ok(Array("calendarPartitions").OfType<JsonObject>().Select(p => new
                    { CalendarId = Number(Text(p, "CalendarId")), start = Text(p, "FromDate"), end = Text(p, "ThruDate") }).ToArray())
                : Refuse("This list option is not supported.")));

        api.MapGet("/CalendarPartitionTimeOffRule", (HttpContext c) => Signed(c, agent => Ok(Copy(Array("timeOffRules").Where(r =>
            Number(Text(r!.AsObject(), "CalendarId")) == Number(c.Request.Query["calendarId"])
            && Number(Text(r.AsObject(), "TimeOffRuleId")) == Number(c.Request.Query["timeOffRuleId"]))))));

        api.MapGet("/CalendarPartitionPtoClassificationBidRoundParticipant", (HttpContext c) => ForAgent(c, null, agent =>
            Ok(Copy(Array("bidRoundAvailability").Where(r => Number(Text(r!.AsObject(), "BidRoundId")) == Number(c.Request.Query["bidRoundId"]))))));
    }

    IResult Authenticate(JsonObject? body)
    {
        if (Text(body, "AuthString") != Text(data, "authString")) return Refuse("This application is not authorised.");
        string? userName = Text(body, "UserName"), password = Text(body, "Password");
        if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password)) return Refuse("UserName and Password are required.");
        var agent = Array("agents").OfType<JsonObject>().FirstOrDefault(a => string.Equals(Text(a, "UserName"), userName, StringComparison.OrdinalIgnoreCase));
        if (agent == null || Decrypt(password) != Text(agent, "Password")) return Refuse("Invalid user name or password.");
        string token = Guid.NewGuid().ToString("N");
        sessions[token] = (agent, DateTime.Now);
        return Ok(new
        {
            AuthToken = token,
            AgentId = Number(Text(agent, "AgentId")),
            UserRole = Number(Text(agent, "UserRole")),
            TimeZone = Text(agent, "TimeZone"),
            CurrentRAPId = Number(Text(agent, "CurrentRAPId")),
            FirstDayOfScheduleWeek = Number(Text(agent, "FirstDayOfScheduleWeek"))
        });
    }

    /// <summary>The app sends the password 3DES (ECB, PKCS7) encrypted with its fixed key, in Base64.</summary>
    static string? Decrypt(string cipherText)
    {
        try
        {
            using var des = TripleDES.Create();
            des.Key = Enumerable.Range(1, 16).Concat(Enumerable.Range(1, 8)).Select(i => (byte)i).ToArray(); // the 16-byte key 01..10 as K1 K2 K1
            return Encoding.UTF8.GetString(des.DecryptEcb(Convert.FromBase64String(cipherText), PaddingMode.PKCS7));
        }
        catch (Exception e) when (e is FormatException or CryptographicException) { return null; }
    }

    IEnumerable<JsonNode?> Mine(JsonArray items, string key, JsonObject agent) =>
        items.Where(i => Number(Text(i!.AsObject(), key)) == Number(Text(agent, "AgentId")));

    bool Remove(JsonArray items, string key, int? id, string ownerKey, JsonObject agent)
    {
        var item = Mine(items, ownerKey, agent).FirstOrDefault(i => Number(Text(i!.AsObject(), key)) == id);
        return item != null && items.Remove(item);
    }

    JsonObject? Notification(JsonObject? body, JsonObject agent) => Mine(Array("notifications"), "RecipientId", agent)
        .OfType<JsonObject>().FirstOrDefault(n => Number(Text(n, "MobileNotificationId")) == Number(Text(body, "MobileNotificationId")));

    static IResult InRange(HttpContext c, Func<List<DateTime>, IResult> handle)
    {
        DateTime? start = Date(c.Request.Query["startDate"], Day), end = Date(c.Request.Query["endDate"], Day);
        if (start == null || end == null || end < start) return Refuse("startDate and endDate (yyyy-MM-dd, start first) are required.");
        return handle(Enumerable.Range(0, (end.Value - start.Value).Days + 1).Select(d => start.Value.AddDays(d)).ToList());
    }

    /// <summary>A weekly pattern's intervals on one date.</summary>
    IEnumerable<(DateTime Start, DateTime End, JsonObject Entry)> Intervals(string pattern, DateTime day) =>
        data[pattern]![day.DayOfWeek.ToString()]!.AsArray().OfType<JsonObject>().Select(e => (
            day + TimeSpan.Parse(Text(e, "Start")!, CultureInfo.InvariantCulture),
            day + TimeSpan.Parse(Text(e, "End")!, CultureInfo.InvariantCulture), e));

    /// <summary>The scheduled intervals on one date, with their event types.</summary>
    IEnumerable<(DateTime Start, DateTime End, JsonObject Entry, JsonObject Type)> Scheduled(DateTime day) =>
        Intervals("weeklySchedule", day).Select(i => (i.Start, i.End, i.Entry, Find(Array("eventTypes"), "ExceptionTypeId", Number(Text(i.Entry, "ExceptionTypeId")))!));

    IResult ScheduleSummary(List<DateTime> days) => Ok(days
        .Select(day => (day, work: Scheduled(day).Where(i => (bool)i.Type["IsWork"]!).ToList()))
        .Where(d => d.work.Count > 0)
        .Select(d => new
        {
            ScheduleDate = d.day.ToString(Stamp),
            WorkRange = string.Join(", ", d.work.Select(i => $"{i.Start:HH:mm} - {i.End:HH:mm}"))
        }).ToArray());

    IResult ScheduleAdherence(JsonObject agent, List<DateTime> days) => Ok(new
    {
        scheduleDays = System.Array.Empty<object>(),
        scheduleIntervals = days.SelectMany(day => Scheduled(day).Select(i => new
        {
            AgentID = Number(Text(agent, "AgentId")),
            ExceptionTypeID = Number(Text(i.Type, "ExceptionTypeId")),
            StartTime = i.Start.ToString(Stamp),
            IntervalEnd = i.End.ToString(Stamp),
            Duration = (i.End - i.Start).TotalHours,
            Priority = Number(Text(i.Entry, "Priority")),
            Color = Text(i.Type, "ColorCode"),
            ExceptionTypeName = Text(i.Type, "Name"),
            ScheduleDate = day.ToString(Stamp)
        })).ToArray(),
        adherenceIntervals = days.SelectMany(day => Intervals("adherencePattern", day).Select(i => new
        {
            AgentId = Number(Text(agent, "AgentId")),
            StartTime = i.Start.ToString(Stamp),
            EndTime = i.End.ToString(Stamp),
            Duration = (i.End - i.Start).TotalHours,
            Color = Text(i.Entry, "Color"),
            ScheduleDate = day.ToString(Stamp)
        })).ToArray()
    });

    /// <summary>Late (status 5) or sick/absent (status 6) check-in, once of each kind a day.</summary>
    IResult Checkin(JsonObject agent, JsonObject body)
    {
        string? status = Text(body, "CheckinStatus");
        if (status != "5" && status != "6") return Refuse("CheckinStatus must be 5 (late) or 6 (sick/absent).");
        if (string.IsNullOrWhiteSpace(Text(body, "Explanation"))) return Refuse("Explanation is required.");
        if (status == "5" && !(Number(Text(body, "LateMinutes")) > 0)) return Refuse("LateMinutes is required for a late check-in.");
        if (status == "6" && (Find(Array("eventTypes"), "ExceptionTypeId", Number(Text(body, "ExceptionTypeId"))) is not { } type || (bool)type["IsWork"]!))
            return Refuse("ExceptionTypeId must be a non-work event type for a sick/absent check-in.");
        string today = DateTime.Today.ToString(Day);
        if (checkins.OfType<JsonObject>().Any(k => Text(k, "AgentId") == Text(agent, "AgentId") && Text(k, "CheckinStatus") == status && Text(k, "Date") == today))
            return Refuse("You have already checked in today.");
        var record = body.DeepClone().AsObject();
        record["AgentId"] = Number(Text(agent, "AgentId"));
        record["Date"] = today;
        checkins.Add(record);
        return Ok(null, "Check-in recorded.");
    }

    IResult TimeOffRequest(JsonObject agent, JsonObject body)
    {
        var type = Find(Array("eventTypes"), "ExceptionTypeId", Number(Text(body, "ExceptionTypeId")));
        if (type == null || !(bool)type["Approval"]!) return Refuse("ExceptionTypeId must be a time-off type that needs approval.");
        DateTime? start = Date(Text(body, "StartDate"), "yyyy-MM-dd HH:mm:ss"), end = Date(Text(body, "EndDate"), "yyyy-MM-dd HH:mm:ss");
        if (start == null || end == null) return Refuse("StartDate and EndDate (yyyy-MM-dd HH:mm:ss) are required.");
        if (start >= end) return Refuse("The start must be before the end.");
        if (string.IsNullOrWhiteSpace(Text(body, "Description"))) return Refuse("Description is required.");
        if (!Enumerable.Range(1, 7).Any(d => body["IncludeDayOfWeek" + d]?.GetValue<bool>() == true)) return Refuse("Select at least one day of the week.");
        var blackout = Array("timeOffRules").OfType<JsonObject>().FirstOrDefault(r => Number(Text(r, "TimeOffRuleId")) == 1
            && DateTime.Parse(Text(r, "StartDate")!, CultureInfo.InvariantCulture) <= end.Value.Date
            && DateTime.Parse(Text(r, "EndDate")!, CultureInfo.InvariantCulture) >= start.Value.Date);
        if (blackout != null) return Refuse($"Time off cannot be requested from {Text(blackout, "StartDate")![..10]} to {Text(blackout, "EndDate")![..10]}: blackout period.");
        int recordNo = nextRecordNo++;
        Array("timeOff").Add(new JsonObject
        {
            ["RecordNo"] = recordNo,
            ["AgentId"] = Number(Text(agent, "AgentId")),
            ["ExceptionTypeId"] = Number(Text(type, "ExceptionTypeId")),
            ["EventDate"] = start.Value.ToString(Stamp),
            ["Duration"] = (end.Value - start.Value).TotalHours,
            ["AllDay"] = false,
            ["Description"] = Text(body, "Description"),
            ["ReviewStatusName"] = "Pending"
        });
        return Ok(new { RecurringEventId = recordNo, ExceptionTypeId = Number(Text(type, "ExceptionTypeId")), StartDate = start.Value.ToString(Stamp), EndDate = end.Value.ToString(Stamp), Description = Text(body, "Description") });
    }
}
