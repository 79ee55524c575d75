using RoomsHost.Utils;

using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json.Serialization;

namespace RoomsHost.Common.Models;

public class EmojiAnimationEntity : JsonBase<EmojiAnimationEntity>
{
    public EmojiAnimationEntity()
    {
    }

    public static EmojiAnimationEntity Default = new EmojiAnimationEntity();

    /// <summary>
    /// Up->Down动画 Intensity of chargeup, default value is 3000;Range 1000-8000. 
    /// </summary>
    [JsonPropertyName("charge_up_duration")]
    public int ChargeUpDuration { get; set; } = 3000;

    /// <summary>
    /// Down->Up动画 The number of seconds to allow emoji drop; Range 1-10 
    /// </summary>
    [JsonPropertyName("fade_out_speed")]
    public int FadeOutSpeed { get; set; }

    /// <summary>
    /// 表情从屏幕顶部扔到底部的数量, default value is 5;Range 1-20;
    /// </summary>
    [JsonPropertyName("burst_rate_threshold")]
    public int BurstRateThreshold { get; set; } = 5;

    /// <summary>
    /// 黑名单
    /// </summary>
    [JsonPropertyName("blacklist")]
    public string[] Blacklist { get; set; } = ["1F44E", "1F621", "1F620", "1F92C", "1F624", "1F612", "1F644", "1F61E", "1F614", "1F61F", "1F622", "1F62D", "1F92E", "1F922", "1F480", "1F595"];

    public override string ToString()
    {
        return $"ChargeUpDuration: {ChargeUpDuration}, FadeOutSpeed: {FadeOutSpeed}, BurstRateThreshold: {BurstRateThreshold}";
    }

    /// <summary>
    /// Blacklist is not considered; Default is not empty because ChargeUpDuration defaults to 3000.
    /// </summary>
    public bool IsEmpty => this.ChargeUpDuration == 0 && this.FadeOutSpeed == 0 && this.BurstRateThreshold == 0;

    /// <summary>
    /// 获取Blacklist 里面的code point 对应的emoji
    /// <see href="https://en.wikipedia.org/wiki/List_of_Unicode_characters#Emoticons">List_of_Unicode_characters</see>
    /// </summary>
    public List<string> GetBlacklist()
    {
        // Requires a non-null Blacklist.
        var result = new List<string>(this.Blacklist.Length);

        foreach (var emoji in this.Blacklist)
        {
            // HexNumber takes bare hex digits with optional surrounding whitespace and no "0x";
            // values above 7FFFFFFF parse as negative.
            var isOk = int.TryParse(emoji, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var codePoint);

            // Unparsable entries and non-scalar values, such as "D800" (a surrogate) or negatives,
            // are dropped silently; code points above FFFF become a two-char surrogate pair.
            if (isOk && Rune.IsValid(codePoint))
            {
                result.Add(char.ConvertFromUtf32(codePoint));
            }
        }

        return result;
    }
}
