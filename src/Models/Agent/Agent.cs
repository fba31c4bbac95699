using Newtonsoft.Json;
using System;

namespace QUAVILIO.Products.Mobile.Models.Agent
{
    /// <summary>
    /// The signed-in agent's profile.
    /// </summary>
    public class Agent : JsonModelRoot
    {
        [JsonProperty("Data")]
        public AgentDataRoot Data { get; set; } = new AgentDataRoot();
    }

    public class AgentDataRoot
    {
        [JsonProperty("AgentId", NullValueHandling = NullValueHandling.Ignore)]
        public int AgentId { get; set; }

        [JsonProperty("ActivityId", NullValueHandling = NullValueHandling.Ignore)]
        public int ActivityId { get; set; }

        [JsonProperty("FullName", NullValueHandling = NullValueHandling.Ignore)]
        public string FullName { get; set; } = string.Empty;

        [JsonProperty("Title", NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; } = string.Empty;

        [JsonProperty("EmailAddress", NullValueHandling = NullValueHandling.Ignore)]
        public string EmailAddress { get; set; } = string.Empty;

        [JsonProperty("HireDate", NullValueHandling = NullValueHandling.Ignore)]
        public string HireDate { get; set; } = string.Empty;

        public string HireDateString => DateTime.Parse(HireDate).ToString("dd MMM yyyy");

        [JsonProperty("LoginTime", NullValueHandling = NullValueHandling.Ignore)]
        public string LoginTime { get; set; } = string.Empty;

        public string LoginTimeString => DateTime.Parse(LoginTime).ToString("f");
    }

    /// <summary>
    /// The agent's photo, Base64 encoded.
    /// </summary>
    public class AgentImage : JsonModelRoot
    {
        [JsonProperty("Data")]
        public AgentImageDataRoot Data { get; set; } = new AgentImageDataRoot();
    }

    public class AgentImageDataRoot
    {
        [JsonProperty("ImageData", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageData { get; set; } = string.Empty;
    }

    /// <summary>
    /// Reply to a photo upload, which goes to the approval queue.
    /// </summary>
    public class AgentImageApprovalQueue : JsonModelRoot
    {
    }

    /// <summary>
    /// Whether the agent may use a feature during the current restricted activity period.
    /// </summary>
    public class RAP : JsonModelRoot
    {
        [JsonProperty("Data")]
        public RAPDataRoot Data { get; set; } = new RAPDataRoot();
    }

    public class RAPDataRoot
    {
        [JsonProperty("Eligible", NullValueHandling = NullValueHandling.Ignore)]
        public bool Eligible { get; set; }
    }

    /// <summary>
    /// Reply to a late or sick/absent check-in.
    /// </summary>
    public class ScheduleCheckin : JsonModelRoot
    {
    }
}
