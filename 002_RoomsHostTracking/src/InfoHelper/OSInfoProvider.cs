/*
 * Collects operating system details for analytics. Init runs one WMI query and stores the caption,
 * the version and a combined main/full version on public fields, which keep their fallback values
 * until then. GetBaseProperties caches the name and version in a property set on its first call,
 * so Init must run before that call or the set keeps the fallbacks.
 */
using RoomsHost.Extension;
using RoomsHost.Utils.Logger;
using System;
using System.Collections.Concurrent;
using System.Management;
using System.Text.RegularExpressions;

namespace RoomsHost.Tracking.InfoHelper
{
    /// <summary>
    /// 提供操作系统相关信息的类
    /// </summary>
    public class OSInfoProvider
    {
        private const string WMI_SEARCH_KEY = "SELECT Caption, Version FROM Win32_OperatingSystem";
        private readonly object _lockObject = new object();

        /// <summary>
        /// 操作系统名称
        /// </summary>
        public string OS = "Windows 10 or later";
        /// <summary>
        /// 操作系统版本号
        /// </summary>
        public string OSVersion = "";
        /// <summary>
        /// 操作系统完整版本号（包含主版本）
        /// </summary>
        public string OSFullVersion = "Unknown";
        /// <summary>
        /// WebView2版本
        /// </summary>
        public string WebView2Verison = Global.CurrentWebview2Verison ?? "Unknown";

        private ConcurrentDictionary<string, object> _baseProperties;

        /// <summary>
        /// 指示是否已初始化
        /// </summary>
        public bool IsInitialized { get; private set; } = false;

        /// <summary>
        /// 获取基础属性集合
        /// </summary>
        /// <returns>包含OS信息的属性集合</returns>
        public ConcurrentDictionary<string, object> GetBaseProperties()
        {
            // The set is built only on the first call, so a later change to OS or OSVersion,
            // including a later Init, does not reach it. WebView2 is read straight from Global and
            // may be null, unlike the WebView2Verison field, which falls back to Unknown.
            if (_baseProperties == null)
            {
                _baseProperties = new ConcurrentDictionary<string, object>();
                _baseProperties.AddValue("os", OS);
                _baseProperties.AddValue("$os_version", OSVersion);
                _baseProperties.AddValue("WebView2Verison", Global.CurrentWebview2Verison);
            }
            return _baseProperties;
        }

        /// <summary>
        /// 初始化OS信息，通过WMI查询操作系统详情
        /// </summary>
        public void Init()
        {
            try
            {
                // If creating or running the query fails, for example when WMI is unavailable, the
                // outer catch handles it and IsInitialized stays false.
                using var searcher = new ManagementObjectSearcher(WMI_SEARCH_KEY);

                foreach (ManagementObject queryObj in searcher.Get())
                {
                    try
                    {
                        OS = queryObj["Caption"]?.ToString() ?? "Unknown OS";
                        OSVersion = queryObj["Version"]?.ToString() ?? "";

                        // A Caption of Microsoft Windows 11 Pro gives 11, a slash, then the
                        // Version value. Each returned object overwrites these fields, so the last
                        // one wins.
                        OSFullVersion = GetOSMainVersion() + "/" + OSVersion;

                        IsInitialized = true;
                    }
                    catch (Exception ex)
                    {
                        // The error is logged and the loop moves on; IsInitialized stays true only
                        // if an earlier object succeeded.
                        Log.Instance.Error($"TrackingOSInfo:{ex}");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Instance.Error($"TrackingOSInfo:{ex}");
            }
        }

        /// <summary>
        /// 从操作系统名称中提取主版本号
        /// 例如："Microsoft Windows 10 Pro" -> "10"
        /// "Microsoft Windows 11 Enterprise" -> "11"
        /// "Microsoft Windows Server 2019 Datacenter" -> "2019"
        /// </summary>
        /// <returns>提取到的版本号，如果未找到则返回操作系统名称</returns>
        private string GetOSMainVersion()
        {
            // 正则表达式匹配 "Windows" 后面的数字或特定版本标识
            var regex = new Regex(@"Windows\s+(\d+|[A-Z])", RegexOptions.IgnoreCase);
            // The letter alternative matches just one character, so a word after Windows yields
            // only its first letter. With no match, the whole Caption is returned.
            var match = regex.Match(OS);
            string version = OS;
            if (match.Success)
            {
                version = match.Groups[1].Value;

                Log.Instance.Info($"Detected Windows main version: {version}");
            }

            return version;
        }
    }
}
