using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

// Client of the licence/update server: latest version, licence terms, renewals and blocked users.
// The address is the setting "server_address" of the settings store, by default http://127.0.0.1:8080/.
// Each page is plain text, one entry a line, fields separated by '|':
//   version.txt   version|<latest version>          term|<first code>|<last code>|<months>
//   renewals.txt  <user>|<renewal ticks>|<perpetual, cancelled, fixed or empty>|<lowest code>|<highest code>
//   blocked.txt   <user>   or   <user>|<code>
// Where nothing answers the program runs offline: no latest version, no licence terms (so no registration is valid),
// no renewals and no blocked users.
public static class ServerData
{
    public const string UnknownVersion = "unknown";
    private const string AddressKey = "server_address";
    private const string DefaultAddress = "http://127.0.0.1:8080/";

    private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

    private static readonly List<(int First, int Last, int Months)> _terms = [];
    private static readonly Dictionary<string, string[]> _renewals = [];
    private static readonly List<string[]> _blocked = [];

    public static string LatestVersion { get; private set; } = UnknownVersion;

    public static string Address
    {
        get
        {
            var address = SettingsStore.GetString(AddressKey, DefaultAddress);
            return address.EndsWith('/') ? address : address + "/";
        }
    }

    public static async Task LoadVersionInfoAsync()
    {
        foreach (var fields in await LoadPageAsync("version.txt"))
        {
            if (fields[0] == "version" && fields.Length > 1)
                LatestVersion = fields[1];
            else if (fields[0] == "term" && fields.Length > 3 && int.TryParse(fields[1], out var first) && int.TryParse(fields[2], out var last) && int.TryParse(fields[3], out var months))
                _terms.Add((first, last, months));
        }
    }

    public static async Task LoadRenewalsAsync()
    {
        foreach (var fields in await LoadPageAsync("renewals.txt"))
            _renewals[fields[0]] = fields;
    }

    public static async Task LoadBlockedUsersAsync()
    {
        _blocked.AddRange(await LoadPageAsync("blocked.txt"));
    }

    private static async Task<List<string[]>> LoadPageAsync(string page)
    {
        var lines = new List<string[]>();
        string text;
        try
        {
            text = await _client.GetStringAsync(Address + page);
        }
        catch (Exception ex)
        {
            DebugLog.Write("ServerData: " + page + " not loaded (" + ex.Message + ")");
            return lines;
        }

        foreach (var line in text.Split('\n'))
        {
            var fields = line.Trim().Split('|');
            for (var i = 0; i < fields.Length; i++)
                fields[i] = fields[i].Trim();
            if (fields[0].Length > 0)
                lines.Add(fields);
        }
        return lines;
    }

    // The licence term of a licence code, if the server lists one.
    public static bool TryGetLicenseMonths(string licenseCode, out int months)
    {
        months = 0;
        if (!int.TryParse(licenseCode, out var code))
            return false;

        foreach (var term in _terms)
        {
            if (code >= term.First && code <= term.Last)
            {
                months = term.Months;
                return true;
            }
        }
        return false;
    }

    // The renewal date of a user's licence (0 if none) and its status.
    public static long GetRenewalTicks(string userName, out bool isPerpetual, out bool isCancelled, out bool hasFixedTerm)
    {
        isPerpetual = false;
        isCancelled = false;
        hasFixedTerm = false;
        if (!_renewals.TryGetValue(userName, out var fields))
            return 0L;

        var status = fields.Length > 2 ? fields[2] : "";
        isPerpetual = status == "perpetual";
        isCancelled = status == "cancelled";
        hasFixedTerm = status == "fixed";
        return fields.Length > 1 && long.TryParse(fields[1], out var ticks) ? ticks : 0L;
    }

    // The licence codes a user may register with (0, 0 if not restricted).
    public static void GetCodeRange(string userName, out int minimum, out int maximum)
    {
        minimum = 0;
        maximum = 0;
        if (_renewals.TryGetValue(userName, out var fields) && fields.Length > 4)
        {
            int.TryParse(fields[3], out minimum);
            int.TryParse(fields[4], out maximum);
        }
    }

    public static bool IsBlocked(string userName, string licenseCode)
    {
        foreach (var fields in _blocked)
        {
            if (fields[0] == userName && (fields.Length == 1 || fields[1].Length == 0 || fields[1] == licenseCode))
                return true;
        }
        return false;
    }
}
