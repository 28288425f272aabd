// Stands in for the sign-in service behind /Auth//token: password and refresh_token grants with
// tokens issued here, verification codes (written to this console instead of mailed or texted)
// and trusted-device tokens.
using System.Security.Cryptography;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalbeliaServer;

public class Auth
{
    // A token names the employee who signed in and the one it acts for (another one for a support
    // login); Pending means a verification code is still needed.
    public record Grant(Emp User, Emp Acting, bool Pending);

    readonly Dictionary<string, Grant> _access = new();
    readonly Dictionary<string, (Grant grant, string access)> _refresh = new();
    readonly Dictionary<int, (string code, DateTime expires)> _codes = new();
    readonly Dictionary<int, HashSet<string>> _trusted = new();

    static string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    static Reply Error(string error, string description) => new(400, new JObject { ["error"] = error, ["error_description"] = description }.ToString(Formatting.None));

    public Grant Find(string token) => token != null && _access.TryGetValue(token, out var g) ? g : null;

    public Reply Token(Store store, IFormCollection f)
    {
        if (f == null) return Error("invalid_request", "The request must be form encoded.");
        switch ((string)f["grant_type"])
        {
            case "password":
                var user = store.Emps.FirstOrDefault(e => string.Equals((string)e.E["UserName"], f["username"], StringComparison.OrdinalIgnoreCase));
                if (user == null || (string)user.E["Password"] != f["password"])
                    return Error("invalid_grant", "The user name or password is incorrect.");
                var acting = user;
                if (!string.IsNullOrEmpty(f["i_empID"]))
                {
                    acting = int.TryParse(f["i_empID"], out var id) ? store.ById(id) : null;
                    if (!user.Support || acting == null || acting.Support)
                        return Error("invalid_grant", "This account cannot sign in as that employee.");
                }
                string trust = null;
                if (((bool?)user.E["TwoFactor"] ?? false) && !Trusted(user, f["trust_token"]))
                {
                    var code = (string)f["auth_code"];
                    if (string.IsNullOrEmpty(code)) return Issue(new Grant(user, acting, true), null);
                    if (!_codes.TryGetValue(user.Id, out var c) || c.code != code.Trim() || c.expires < DateTime.Now)
                        return Error("invalid_grant", "Invalid or expired verification code.");
                    _codes.Remove(user.Id);
                    if (string.Equals(f["trust_device"], "True", StringComparison.OrdinalIgnoreCase))
                    {
                        trust = NewToken();
                        (_trusted.TryGetValue(user.Id, out var set) ? set : _trusted[user.Id] = new()).Add(trust);
                    }
                }
                return Issue(new Grant(user, acting, false), trust);
            case "refresh_token":
                if (!_refresh.TryGetValue((string)f["refresh_token"] ?? "", out var old))
                    return Error("invalid_grant", "The refresh token is invalid or expired.");
                _refresh.Remove(f["refresh_token"]);
                _access.Remove(old.access);
                return Issue(old.grant, null);
            default:
                return Error("unsupported_grant_type", "The grant type is not supported.");
        }
    }

    // The app sends its whole stored map {"<user id>": "<trust token>", ...} as trust_token.
    bool Trusted(Emp user, string map)
    {
        if (string.IsNullOrEmpty(map) || !_trusted.TryGetValue(user.Id, out var set)) return false;
        try { return JsonConvert.DeserializeObject<Dictionary<string, string>>(map).TryGetValue(user.Id.ToString(), out var t) && set.Contains(t); }
        catch (JsonException) { return false; }
    }

    Reply Issue(Grant g, string trust)
    {
        string access = NewToken(), refresh = NewToken();
        _access[access] = g;
        _refresh[refresh] = (g, access);
        return new(200, new JObject
        {
            ["access_token"] = access,
            ["token_type"] = "bearer",
            ["expires_in"] = 86399,
            ["refresh_token"] = refresh,
            ["as:two_factor_required"] = g.Pending,
            ["as:trust_token"] = trust,
            ["as:user_id"] = g.User.Id.ToString(),
        }.ToString(Formatting.None));
    }

    public Reply MfaOptions(Grant g) => Reply.P(new JObject { ["email"] = (string)g.User.E["Email"], ["phone"] = (string)g.User.E["Phone"] });

    public Reply SendCode(Grant g, string codeType)
    {
        var to = (string)g.User.E[codeType == "email" ? "Email" : "Phone"];
        if (string.IsNullOrEmpty(to) || codeType != "email" && codeType != "sms") return Reply.P(new JObject { ["success"] = false });
        var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
        _codes[g.User.Id] = (code, DateTime.Now.AddMinutes(10));
        Console.WriteLine($"Verification code for {g.User.E["UserName"]} by {codeType} to {to}: {code}");
        return Reply.P(new JObject { ["success"] = true });
    }
}
