namespace RoomsHost.UserControls.Dialog
{
    public interface IMessageDialog
    {
        /// <summary>
        /// 弹窗是否可见
        /// </summary>
        bool IsShow { get; set; }

        /// <summary>
        /// 弹窗选择结果 True：点击确定，False：点击取消，弹窗关闭
        /// </summary>
        bool Result { get; }

        /// <summary>
        /// Returns the same value as Result once the dialog closes.
        /// </summary>
        bool ShowDialog();

        /// <summary>
        /// 展示弹窗
        /// 重复调用无影响。特别说明：此接口内部会阻塞线程等待，直到弹窗被关闭后才返回
        /// </summary>
        void Show();

        /// <summary>
        /// 关闭弹窗
        /// </summary>
        void Close();
    }
}
