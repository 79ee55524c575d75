namespace RoomsHost.Common.Models;

/// <summary>
/// 触摸屏配置项
/// </summary>
public class TouchConfigComboBoxItemEntity
{
    /// <summary>
    /// 显示内容
    /// </summary>
    public string DisplayName { get; set; } = string.Empty;

    /// <summary>
    /// 是否生效
    /// </summary>
    public bool IsEnabled { get; set; } = true;
}
