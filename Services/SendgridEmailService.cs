using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Android.OS;
using Android.Util;
using Newtonsoft.Json;

namespace Com.TalmeRex.Launcher.WinX.Services
{
    /// <summary>
    /// Mails crash and diagnostic reports to the developers through the SendGrid v3 mail API.
    /// Nothing is sent until an endpoint and an address are set: without them the report is only logged.
    /// </summary>
    public static class SendgridEmailService
    {
        private static readonly string TAG = "TalmeRexWinX_" + nameof(SendgridEmailService);
        /// <summary>
        /// One client is shared by all reports. A timeout after 30 seconds surfaces as an exception
        /// and is only logged.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        #region Settings
        /// <summary>Base address of the mail API (e.g. https://api.sendgrid.com); null or empty: reports are logged, not sent.</summary>
        public static string Endpoint { get; set; }

        /// <summary>The key of the reports account; it may be revoked at any time.</summary>
        public static string ApiKey { get; set; }

        /// <summary>The key that is kept valid, for the reports that must arrive (crashes, requested diagnostics).</summary>
        public static string PermanentApiKey { get; set; }

        /// <summary>The key of the second reports account.</summary>
        public static string SecondAccountApiKey { get; set; }

        /// <summary>The address the reports are sent to and from.</summary>
        public static string ReportAddress { get; set; }
        #endregion

        public static Task SendCrashReportEmailAsync(MainActivityBase mainActivity, string message)
        {
            return SendReportEmailAsync(mainActivity, "Crash report", message, true, false);
        }

        /// <summary>
        /// Never throws: a missing setting, a rejected request or any exception ends in a log
        /// entry. The body is built before the check so it is still logged when nothing is sent. A
        /// null activity leaves the App field empty.
        /// </summary>
        public static async Task SendReportEmailAsync(MainActivityBase mainActivity, string subject, string message, bool usePermanentKey, bool secondAccount)
        {
            string body = $"App: {mainActivity?.PackageName}\r\nAndroid SDK: {(int)Build.VERSION.SdkInt}\r\nTime (UTC): {DateTime.UtcNow:O}\r\n\r\n{message}";
            if (string.IsNullOrEmpty(Endpoint) || string.IsNullOrEmpty(ReportAddress))
            {
                Log.Info(TAG, $"No mail endpoint or address set; report not sent. Subject: {subject}. {body}");
                return;
            }

            try
            {
                // secondAccount takes precedence over usePermanentKey; crash reports use the
                // permanent key.
                string key = secondAccount ? SecondAccountApiKey : usePermanentKey ? PermanentApiKey : ApiKey;
                // The property names become the JSON fields of the mail request, so they must keep
                // the API's lowercase field names.
                var mail = new
                {
                    personalizations = new[] { new { to = new[] { new { email = ReportAddress } } } },
                    from = new { email = ReportAddress },
                    subject = $"WinX Launcher: {subject}",
                    content = new[] { new { type = "text/plain", value = body } }
                };
                using var request = new HttpRequestMessage(HttpMethod.Post, Endpoint.TrimEnd('/') + "/v3/mail/send")
                {
                    Content = new StringContent(JsonConvert.SerializeObject(mail), Encoding.UTF8, "application/json")
                };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", key);
                using HttpResponseMessage response = await httpClient.SendAsync(request);
                if (!response.IsSuccessStatusCode)
                {
                    Log.Error(TAG, $"Report '{subject}' not accepted: {(int)response.StatusCode} {response.ReasonPhrase}");
                }
            }
            catch (Exception ex)
            {
                Log.Error(TAG, $"SendReportEmailAsync. Exception: {ex}");
            }
        }
    }
}
