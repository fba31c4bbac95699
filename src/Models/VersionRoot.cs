/*
 * Maps a version response whose Data object carries numeric and text build and database versions
 * plus the product edition. Data starts as an empty instance, so an absent Data key leaves zeros
 * and empty strings rather than null.
 */
using Newtonsoft.Json;

namespace QUAVILIO.Products.Mobile.Models
{
    public class VersionRoot : JsonModelRoot
    {
		[JsonProperty("Data")]
		public VersionDataRoot Data { get; set; } = new VersionDataRoot();
    }

    public class VersionDataRoot
    {
        /// <summary>
        /// Numeric and string forms of a version are separate JSON keys and are not derived from
        /// each other.
        /// </summary>
        [JsonProperty("numericBuildVersion", NullValueHandling = NullValueHandling.Ignore)]
		public int NumericBuildVersion { get; set; }

		[JsonProperty("numericDatabaseVersion", NullValueHandling = NullValueHandling.Ignore)]
		public int NumericDatabaseVersion { get; set; }

		[JsonProperty("databaseVersion", NullValueHandling = NullValueHandling.Ignore)]
		public string DatabaseVersion { get; set; } = string.Empty;

		[JsonProperty("assemblyVersion", NullValueHandling = NullValueHandling.Ignore)]
		public string AssemblyVersion { get; set; } = string.Empty;

		[JsonProperty("productEdition", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductEdition { get; set; } = string.Empty;
    }
}
