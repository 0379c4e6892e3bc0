using System;

namespace Veltetec.oComponent.Utility.Enum
{
	/// <summary>
	/// 显示的分屏数
	/// </summary>
	public enum SplitMode
	{
		OneScreen,
		TwoScreen,
		FourScreen,
		TwoScreenAdd
	}



	/// <summary>
	/// 滑块的数值排序
	/// </summary>
	public enum ValueOrientation
	{
		MinToMax,
		MaxToMin,

	}

	/// <summary>
	/// 按键状态
	/// </summary>
	public enum ButtonStatus
	{
		/// <summary>
		/// 非有效状态
		/// </summary>
		Default,
		/// <summary>
		/// 按下状态
		/// </summary>
		Selected_Down,
		/// <summary>
		/// 高亮状态
		/// </summary>
		Over,
		/// <summary>
		/// 无效
		/// </summary>
		Dsiable
	}
	/// <summary>
	/// Collapsed is 0, so a default-initialised field reads as collapsed.
	/// </summary>
	public enum CollapseStatus
	{
		Collapsed,     // 收缩，面板不可见
		Expanded,      // 展开，面板可见  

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
	/// This type is internal, so it is visible only inside this assembly.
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
		Close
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
