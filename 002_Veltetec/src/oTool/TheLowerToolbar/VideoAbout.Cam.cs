namespace Veltetec.oTool.TheLowerToolbar
{
    public partial class VideoAbout
    {
        /// <summary>显示 cam 的预览分辨率 ("W×H"); cam 为 null 时清空</summary>
        public void VideoSizeChang(oUvc cam)
        {
            Text = cam == null ? string.Empty : cam.PreviewRes;
        }
    }
}
