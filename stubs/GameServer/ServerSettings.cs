/*
 * Settings of the game server stand-in: the port and URL layout, the folder of static files and
 * what a new account starts with. Read from settings.json beside GameServer.csproj (or the file
 * named by --settings); --port and --www on the command line win over the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Petito_Share;
using Petito_Share.ClientServerPacket.ShareFormat;

namespace GameServerStandIn;

public sealed class ServerSettings
{
    public int Port { get; set; } = 18080;
    /// <summary>Game pages are answered under http://127.0.0.1:PORT/GamePath/PAGE.aspx.</summary>
    public string GamePath { get; set; } = "game";
    /// <summary>Static files and bundles are served under http://127.0.0.1:PORT/ResourcePath/.</summary>
    public string ResourcePath { get; set; } = "res";
    /// <summary>Folder of static files, relative to the settings file.</summary>
    public string WwwFolder { get; set; } = "www";

    public int HeartMax { get; set; } = 5;
    public int HeartRegenMinutes { get; set; } = 30;
    public int HeartAdCooldownMinutes { get; set; } = 30;
    public int DailyRewardHours { get; set; } = 24;
    public int TimeLimitShopHours { get; set; } = 24;
    /// <summary>60-bit chunks in each bit row (characters, SDs, illusts, achievements, shop records).</summary>
    public int BitChunks { get; set; } = 20;
    public int MailPageSize { get; set; } = 20;

    /// <summary>Ads a user may watch of each kind, as the game data's unity_ad_reward_*_max.</summary>
    public Dictionary<Petito_Enum.UnityRewardTypes, int> AdRewardMax { get; set; } = new();
    /// <summary>The time-limited sales that the client offers after a first clear, as the game data's Shop_TimeLimit.</summary>
    public List<TimeLimitShopSetting> TimeLimitShops { get; set; } = new();

    public NewUserSettings NewUser { get; set; } = new NewUserSettings();
    public MailSetting DailyReward { get; set; } = new MailSetting { RewardType = Petito_Enum.RewardTypes.HEART, ItemCount = 1 };

    [JsonIgnore] public string Folder { get; private set; } = "";
    [JsonIgnore] public string WwwRoot => Path.GetFullPath(Path.Combine(Folder, WwwFolder));

    public sealed class NewUserSettings
    {
        public int Heart { get; set; } = 5;
        public int Star { get; set; } = 100;
        public int Key { get; set; } = 3;
        public Dictionary<Petito_Enum.ConsumableItemTypes, int> Items { get; set; } = new();
        public int MainCharacter { get; set; } = 1;
        public int MainChapter { get; set; } = 1;
        public int MainStoryId { get; set; } = 0;
        public List<int> Characters { get; set; } = new() { 1 };
        public List<int> SDs { get; set; } = new();
        public List<int> Illusts { get; set; } = new();
        public Dictionary<Petito_Enum.UnityRewardTypes, int> AdLimits { get; set; } = new();
        public int TimeLimitShopUid { get; set; } = 0;
        public List<MailSetting> Mail { get; set; } = new();
    }

    public class RewardSetting
    {
        public Petito_Enum.RewardTypes RewardType { get; set; }
        public int ItemType { get; set; }
        public int ItemCount { get; set; }

        public RewardItem ToRewardItem() => new RewardItem(RewardType, ItemType, ItemCount);
    }

    public sealed class MailSetting : RewardSetting
    {
        public string SenderName { get; set; } = "";
        public string Message { get; set; } = "";
        public int ExpireDays { get; set; } = 30;
    }

    public sealed class TimeLimitShopSetting
    {
        /// <summary>The stage that the client looks the sale up by: the one after the cleared stage.</summary>
        public int Stage { get; set; }
        public int ShopUid { get; set; }
        public TimeSpan Interval { get; set; }
    }

    static readonly JsonSerializerOptions JsonOptions = new()
    {
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
        Converters = { new JsonStringEnumConverter() },
    };

    /// <summary>Reads the settings: --settings FILE, --port N, --www DIR.</summary>
    public static ServerSettings Load(string[] args)
    {
        string Arg(string name)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        string file = Arg("--settings") ?? Path.Combine(ProjectFolder(), "settings.json");
        ServerSettings settings = File.Exists(file)
            ? JsonSerializer.Deserialize<ServerSettings>(File.ReadAllText(file), JsonOptions)
            : new ServerSettings();
        settings.Folder = Path.GetDirectoryName(Path.GetFullPath(file));

        if (Arg("--port") is string port) settings.Port = int.Parse(port);
        if (Arg("--www") is string www) settings.WwwFolder = Path.GetFullPath(www);
        return settings;
    }

    static string ProjectFolder()
    {
        return typeof(ServerSettings).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(a => a.Key == "GameServerFolder")?.Value ?? Directory.GetCurrentDirectory();
    }
}
