using System;

namespace RoomsHost.Utils.Logger;

/// <summary>
/// 事务令牌.
/// </summary>
public readonly struct LogTransInfo
{
    private static readonly Random Random = Random.Shared;

    /// <summary>
    /// Each of the 5 random positions has 36 possible symbols, so there are 36^5 = 60,466,176
    /// distinct tokens.
    /// </summary>
    private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    /// <summary>
    /// 事务令牌.
    /// </summary>
    public readonly string TransInfo;

    /// <summary>
    /// 嵌套深度.
    /// </summary>
    public readonly int DeepLength;

    /// <summary>
    /// 创建一个新的<see cref="LogTransInfo"/>实例.
    /// </summary>
    public LogTransInfo()
    {
        // The token is the fixed prefix "FK" followed by 5 random characters, 7 characters in
        // total, and it is built on the stack.
        Span<char> span = stackalloc char[7];
        span[0] = 'F';
        span[1] = 'K';
        for (int i = 2; i < 7; i++)
        {
            span[i] = Chars[Random.Next(Chars.Length)];
        }

        TransInfo = new string(span);

        DeepLength = 0;
    }

    /// <summary>
    /// 创建一个新的<see cref="LogTransInfo"/>实例.
    /// </summary>
    /// <param name="token">事务令牌.</param>
    public LogTransInfo(string token)
    {
        TransInfo = token;
        DeepLength = 0;
    }

    /// <summary>
    /// 创建一个新的<see cref="LogTransInfo"/>实例.
    /// </summary>
    /// <param name="logTransInfo">令牌.</param>
    public LogTransInfo(LogTransInfo logTransInfo)
    {
        // A nested token adds its depth to the parent text. For example, "FKAB12C" becomes
        // "FKAB12C-1", and nesting that one gives "FKAB12C-1-2".
        DeepLength = logTransInfo.DeepLength + 1;
        TransInfo = $"{logTransInfo.TransInfo}-{DeepLength}";
    }

    /// <summary>
    /// 创建一个新的<see cref="LogTransInfo"/>实例; 没有父令牌时生成新令牌.
    /// </summary>
    /// <param name="logTransInfo">令牌.</param>
    public LogTransInfo(LogTransInfo? logTransInfo)
        : this()
    {
        if (logTransInfo.HasValue)
        {
            this = new LogTransInfo(logTransInfo.Value);
        }
    }
}
