namespace Veltetec.oTool
{
    /// <summary>
    /// 图像边缘检测状态 (oUvc.EdgeCheckStatus); 数值与 oDshowEx.GetEdgeCheckStatus 的返回值一致.
    /// </summary>
    public enum EdgeCheckStatus
    {
        None = 0,
        Auto = 1,
        Manual = 2
    }

    /// <summary>
    /// 曝光的 Flag: 1 自动, 2 固定 (手动).
    /// </summary>
    public enum ExposureFlag
    {
        Auto = 1,
        Fixed = 2
    }

    /// <summary>
    /// 白平衡的 Flag: 1 自动.
    /// </summary>
    public enum WbFlag
    {
        Auto = 1
    }
}
