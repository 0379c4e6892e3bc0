using System.Drawing;
using System.IO;
using System.Reflection;

namespace Veltetec.oTool
{
    /// <summary>
    /// 取本程序集嵌入的图片. 资源名就是调用者给的名字, 如 "oTool.Resources.ScanOcr.startPre_down.png"
    /// (Veltetec.csproj 的 EmbeddedResource 行以 LogicalName 给出).
    /// </summary>
    public static class Rs
    {
        /// <summary>
        /// 返回名为 name 的嵌入图片 (每次一个新的 Bitmap); 没有这个资源时返回 null.
        /// </summary>
        public static Image GetEmbeddedResourceImage(string name)
        {
            Stream stream = typeof(Rs).Assembly.GetManifestResourceStream(name);
            if (stream == null) return null;
            using (stream)
            using (Image image = Image.FromStream(stream))
            {
                // Image.FromStream 要求流一直开着, 所以复制一份再关流
                return new Bitmap(image);
            }
        }
    }
}
