using Com.TalmeRex.Launcher.WinX.Utility;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Data {
	public class BingArchiveUrlData {
		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("urlBase")]
		public string UrlBase { get; set; }

		/// <summary>
		/// Kept as the raw JSON string; nothing here parses it into a DateTime.
		/// </summary>
		[JsonProperty("fullstartdate")]
		public string FullstartDateUtc { get; set; }

		[JsonProperty("copyright")]
		public string Copyright { get; set; }
	}
}
