namespace DataTrans.Properties
{
    /// <summary>
    /// 强类型资源类
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DataTrans.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap Title_bar
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Title_bar"); }
        }

        internal static global::System.Drawing.Bitmap FromMin2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FromMin2"); }
        }

        internal static global::System.Drawing.Bitmap FromClose2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FromClose2"); }
        }
    }
}
