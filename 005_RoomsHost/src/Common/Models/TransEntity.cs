using RoomsHost.Utils.Logger;

namespace RoomsHost.Common.Models;

/// <summary>
/// 数据传输实体类，用于封装数据和传输事务的相关信息
/// </summary>
/// <typeparam name="T">泛型类型参数，可以是任何类型</typeparam>
public class TransEntity<T>(LogTransInfo logTransInfo, T data)
{
    /// <summary>
    /// 获取日志传输信息
    /// </summary>
    public LogTransInfo LogTransInfo { get; } = logTransInfo;

    /// <summary>
    /// 获取传输的数据
    /// </summary>
    public T Data { get; } = data;
}
