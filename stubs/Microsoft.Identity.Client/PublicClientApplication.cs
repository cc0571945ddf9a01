// Stand-in for Microsoft.Identity.Client (MSAL) as the OneDrive service calls it: a public client
// application, its accounts, interactive and silent token requests, and sign-out. Microsoft's
// sign-in service cannot be had here: the interactive sign-in is a dialog on the device where the
// user types the account name (an empty one is refused, as the sign-in page does); the signed-in
// accounts and their tokens are kept in the app's shared preferences on the device, as MSAL keeps
// its cache on Android, until RemoveAsync. A token is a JWT for Microsoft Graph (no signature:
// nothing here can sign as Microsoft) naming the account, the scopes and an expiry of one hour;
// the Microsoft.Graph stand-in accepts it. Nothing goes over the network.
using System.Text;
using System.Text.Json.Nodes;
using Android.App;
using Android.Views;
using Android.Widget;

namespace Microsoft.Identity.Client
{
    public interface IAccount
    {
        string Username { get; }
    }

    public interface IPublicClientApplication
    {
        Task<IEnumerable<IAccount>> GetAccountsAsync();

        AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes);

        AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account);

        Task RemoveAsync(IAccount account);
    }

    public partial class AuthenticationResult
    {
        internal AuthenticationResult(string accessToken, IAccount account) => (AccessToken, Account) = (accessToken, account);

        public string AccessToken { get; }

        public IAccount Account { get; }
    }

    /// <summary>The silent request cannot be answered without the user: the account has no token kept.</summary>
    public partial class MsalUiRequiredException(string errorCode, string errorMessage) : Exception(errorMessage)
    {
        public string ErrorCode { get; } = errorCode;
    }

    public partial class PublicClientApplicationBuilder
    {
        private readonly string clientId;
        private Func<Activity> parentActivity;

        private PublicClientApplicationBuilder(string clientId) => this.clientId = clientId;

        public static PublicClientApplicationBuilder Create(string clientId) => new(clientId);

        public PublicClientApplicationBuilder WithParentActivityOrWindow(Func<Activity> activityFunc)
        {
            parentActivity = activityFunc;
            return this;
        }

        public IPublicClientApplication Build() => new PublicClientApplication(clientId, parentActivity);
    }

    public partial class AcquireTokenInteractiveParameterBuilder
    {
        private readonly PublicClientApplication application;
        private readonly string[] scopes;
        private Activity activity;

        internal AcquireTokenInteractiveParameterBuilder(PublicClientApplication application, IEnumerable<string> scopes) => (this.application, this.scopes) = (application, scopes.ToArray());

        public AcquireTokenInteractiveParameterBuilder WithParentActivityOrWindow(Activity activity)
        {
            this.activity = activity;
            return this;
        }

        /// <summary>The sign-in is the device's own dialog either way.</summary>
        public AcquireTokenInteractiveParameterBuilder WithUseEmbeddedWebView(bool useEmbeddedWebView) => this;

        public Task<AuthenticationResult> ExecuteAsync() => application.SignInAsync(activity ?? application.ParentActivity?.Invoke(), scopes);
    }

    public partial class AcquireTokenSilentParameterBuilder
    {
        private readonly PublicClientApplication application;
        private readonly string[] scopes;
        private readonly IAccount account;

        internal AcquireTokenSilentParameterBuilder(PublicClientApplication application, IEnumerable<string> scopes, IAccount account) =>
            (this.application, this.scopes, this.account) = (application, scopes.ToArray(), account);

        public Task<AuthenticationResult> ExecuteAsync() => Task.FromResult(application.Silent(scopes, account));
    }

    internal sealed class Account(string username) : IAccount
    {
        public string Username { get; } = username;
    }

    internal sealed class PublicClientApplication(string clientId, Func<Activity> parentActivity) : IPublicClientApplication
    {
        // MSAL's cache on Android: the app's shared preferences of this name; a key per account of this client.
        private const string CacheName = "com.microsoft.identity.client.account_credential_cache";
        internal const string GraphAudience = "https://graph.microsoft.com";

        internal Func<Activity> ParentActivity => parentActivity;

        private static Android.Content.ISharedPreferences Cache => Application.Context.GetSharedPreferences(CacheName, Android.Content.FileCreationMode.Private);

        private string Key(string username) => clientId + "|" + username;

        public Task<IEnumerable<IAccount>> GetAccountsAsync() => Task.FromResult<IEnumerable<IAccount>>(
            Cache.All.Keys.Where(k => k.StartsWith(clientId + "|", StringComparison.Ordinal)).Order().Select(k => new Account(k[(clientId.Length + 1)..])).ToList());

        public AcquireTokenInteractiveParameterBuilder AcquireTokenInteractive(IEnumerable<string> scopes) => new(this, scopes);

        public AcquireTokenSilentParameterBuilder AcquireTokenSilent(IEnumerable<string> scopes, IAccount account) => new(this, scopes, account);

        public Task RemoveAsync(IAccount account)
        {
            Cache.Edit().Remove(Key(account.Username)).Commit();
            return Task.CompletedTask;
        }

        /// <summary>The kept token if it is still valid for the scopes; a new one for the kept account otherwise.</summary>
        internal AuthenticationResult Silent(string[] scopes, IAccount account)
        {
            string token = Cache.GetString(Key(account.Username), null)
                ?? throw new MsalUiRequiredException("no_tokens_found", $"No token was found in the cache for the account {account.Username}. The user needs to sign in.");
            JsonNode claims = Claims(token);
            string[] granted = ((string)claims["scp"]).Split(' ');
            if ((long)claims["exp"] - 300 < DateTimeOffset.UtcNow.ToUnixTimeSeconds() || !scopes.All(granted.Contains))
            {
                token = Issue(account.Username, granted.Union(scopes).ToArray());
            }
            return new AuthenticationResult(token, new Account(account.Username));
        }

        /// <summary>The sign-in dialog: an account name, refused if empty; Cancel or Back ends the sign-in as canceled.</summary>
        internal Task<AuthenticationResult> SignInAsync(Activity activity, string[] scopes)
        {
            var answer = new TaskCompletionSource<AuthenticationResult>();
            activity.RunOnUiThread(() =>
            {
                var dialog = new Dialog(activity);
                dialog.SetTitle("Sign in");
                var name = new EditText(activity) { Hint = "Email, phone, or Skype", ContentDescription = "Username" };
                var error = new TextView(activity) { Visibility = ViewStates.Gone };
                var next = new Button(activity) { Text = "Next" };
                var cancel = new Button(activity) { Text = "Cancel" };
                var page = new LinearLayout(activity) { Orientation = Orientation.Vertical };
                foreach (View view in new View[] { name, error, next, cancel })
                {
                    page.AddView(view);
                }
                next.Click += (s, e) =>
                {
                    string username = name.Text.Trim();
                    if (username.Length == 0)
                    {
                        error.Text = "Enter a valid email address, phone number, or Skype name.";
                        error.Visibility = ViewStates.Visible;
                        return;
                    }
                    string token = Issue(username, scopes);
                    answer.TrySetResult(new AuthenticationResult(token, new Account(username)));
                    dialog.Dismiss();
                };
                cancel.Click += (s, e) => dialog.Cancel();
                dialog.DismissEvent += (s, e) => answer.TrySetCanceled();
                dialog.SetContentView(page);
                dialog.Show();
            });
            return answer.Task;
        }

        /// <summary>A new token for the account, kept in the cache in place of the one before.</summary>
        private string Issue(string username, string[] scopes)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var claims = new JsonObject
            {
                ["aud"] = GraphAudience,
                ["appid"] = clientId,
                ["preferred_username"] = username,
                ["scp"] = string.Join(' ', scopes),
                ["iat"] = now,
                ["exp"] = now + 3600,
                ["uti"] = Guid.NewGuid().ToString("N"),
            };
            string token = Base64Url("{\"typ\":\"JWT\",\"alg\":\"none\"}") + "." + Base64Url(claims.ToJsonString()) + ".";
            Cache.Edit().PutString(Key(username), token).Commit();
            return token;
        }

        private static string Base64Url(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static JsonNode Claims(string token)
        {
            string payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
            return JsonNode.Parse(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=')));
        }
    }
}
