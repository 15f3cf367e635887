namespace DrawTools
{
    /// <summary>
    /// These are process-wide static flags shared by all callers.
    /// </summary>
    class IsPrint
    {
         /// <summary>
        /// 判断是不是压缩打印，压缩打印可以不用检查驱动是不是OK
        /// </summary>
        public static bool IsNOdriverPrint =false;
         /// <summary>
        /// 判断是不是正在打印,如设置为True为正在打印中，为false正在预览中。
        /// </summary>
        public static bool Printing = false;
    }
}
