namespace Veltetec.oComponent
{
    /// <summary>
    /// This duplicates the SplitMode in Veltetec.oComponent.Utility.Enum under another namespace.
    /// The two types are not interchangeable.
    /// </summary>
    public enum SplitMode
    {
        OneScreen,
        TwoScreen,
        FourScreen,
        TwoScreenAdd,
        // 相机模式 (FrameClass.CamMode) 用到的值
        One,
        one,
        Main,
        Split,
        Union,
        Horiz
    }

    /// <summary>
    /// 控件种类
    /// </summary>
    enum ButtonType
    {
        Default,
        Minus,
        Plus
    }
    /// <summary>
    /// 按键状态
    /// </summary>
    public enum ButtonStatus
    {
        Default,
        Selected_Down,
        Over,
        /// <summary>
        /// The member name is spelled as it stands. Renaming it breaks every reference to it,
        /// including the colour switch in the slider.
        /// </summary>
        Dsiable,
        /// <summary>无 (工具窗体不显示关闭按钮)</summary>
        None,
        /// <summary>正常</summary>
        Normal
    }
    public enum CollapseStatus
    {
        Collapsed,     // 收缩，面板不可见
        Expanded,      // 展开，面板可见  
        Open = Expanded, // 展开，同 Expanded
        PanelA,        // 收缩 Panel1，不论 CollapsePanel

    }
    /// <summary>
    /// 折叠的面板
    /// </summary>
    public enum CollapsePanel
    {
        None,   //都不
        Panel1,
        Panel2
    }
    /// <summary>
    /// 折叠按钮位置
    /// </summary>
    public enum CollapseButtonPosition
    {
        None,   //无
        Left,     //水平放置   
        Right,    //水平放置    
        Top,      //竖直放置
        Bottom    //竖直放置
    }

    /// <summary>
    /// This type is internal, unlike most of its neighbours, so it cannot appear in public
    /// signatures.
    /// </summary>
    enum HistTest
    {
        None,
        Button,
        Spliter
    }

    /// <summary>
    /// 是否缩放背景
    /// </summary>
    public enum BackgroundDrawMode
    {
        /// <summary>
        /// 单色背景
        /// </summary>
        BackColor,
        LinearGradientColor,
        /// <summary>
        /// 图片背景
        /// </summary>
        BackgroundImage,
    }
    public enum BackImageRect
    {
        /// <summary>
        /// 整个
        /// </summary>
        WholeRect,
        /// <summary>
        /// 客户区
        /// </summary>
        ClientRect,
        /// <summary>
        /// 标题栏
        /// </summary>
        TitleBarRect,
    }
    /// <summary>
    /// 窗体状态
    /// </summary>
    public enum WindowStage
    {
        Normal,
        /// <summary>
        /// 最大化
        /// </summary>
        Maximized,
        /// <summary>
        /// 全屏
        /// </summary>
        FullScreen,
        /// <summary>
        /// 最小化
        /// </summary>
        Minimized,
        /// <summary>
        /// 关闭
        /// </summary>
        Close,
        /// <summary>
        /// 设计时的窗体 (显示前)
        /// </summary>
        Default,
        /// <summary>
        /// 工作窗体: 占满屏幕工作区
        /// </summary>
        Demo
    }

	/// <summary>
	/// 色彩梯度类型
	/// </summary>
	public enum ColorSortMode
	{
		Value,
		Brightness,
		Hue
	}
	
}
