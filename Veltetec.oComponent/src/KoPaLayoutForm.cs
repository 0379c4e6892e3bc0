using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 主窗体的布局基类: 顶部的页签栏 (tabBar, 第 0 页预览, 第 1 页文档) 与窗体状态 (WindowStage).
    /// 派生窗体 (MainForm) 接 TabBarSelectedIndexChanged 切换页面; 它声明 IMessageFilter,
    /// 本类的 PreFilterMessage 即其实现 (不拦截任何消息).
    /// </summary>
    public class KoPaLayoutForm : Form
    {
        /// <summary>页签栏; 只用页签头, 页面内容由派生窗体按 TabBarSelectedIndex 切换</summary>
        protected TabControl tabBar;
        TabPage pagePreview;
        TabPage pageDocument;
        /// <summary>
        /// May hold a value with no matching tab; the setter records it as given.
        /// </summary>
        int tabBarSelectedIndex;

        WindowStage windowStage = WindowStage.Default;
        /// <summary>
        /// Set once. The design bounds and border are captured on the first change of WindowStage
        /// and never captured again.
        /// </summary>
        bool designSaved;
        Rectangle designBounds;
        FormBorderStyle designBorder;

        public KoPaLayoutForm()
        {
            pagePreview = new TabPage("Preview");
            pageDocument = new TabPage("Document");
            pagePreview.Name = "pagePreview";
            pageDocument.Name = "pageDocument";
            tabBar = new TabControl();
            tabBar.Name = "tabBar";
            tabBar.TabPages.Add(pagePreview);
            tabBar.TabPages.Add(pageDocument);
            tabBar.Dock = DockStyle.Top;
            // With a fixed size and OwnerDrawFixed, every tab is 96 x 24 and drawn by
            // tabBar_DrawItem.
            tabBar.SizeMode = TabSizeMode.Fixed;
            tabBar.ItemSize = new Size(96, 24);
            // The height is the tab header plus 4, so only the headers show and the page area is
            // hidden.
            tabBar.Height = tabBar.ItemSize.Height + 4;
            tabBar.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabBar.DrawItem += new DrawItemEventHandler(tabBar_DrawItem);
            tabBar.SelectedIndexChanged += new EventHandler(tabBar_SelectedIndexChanged);
            // 开始时是预览页
            tabBarSelectedIndex = 0;
            Controls.Add(tabBar);
        }

        #region 页签栏
        /// <summary>
        /// 当前页 (0 预览, 1 文档). 赋值改变时发生 TabBarSelectedIndexChanged, 相同值不发生;
        /// 超出页签数的值只记下 (页签不动).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TabBarSelectedIndex
        {
            get { return tabBarSelectedIndex; }
            set
            {
                // This early return also ends the round trip when setting tabBar.SelectedIndex
                // calls back through tabBar_SelectedIndexChanged with the same value.
                if (value == tabBarSelectedIndex) return;
                // 先记下, 页签的 SelectedIndexChanged 回来时不再重复发生事件
                tabBarSelectedIndex = value;
                if (value >= 0 && value < tabBar.TabCount && tabBar.SelectedIndex != value)
                    tabBar.SelectedIndex = value;
                // Raised once, after the tab has been moved.
                OnTabBarSelectedIndexChanged(EventArgs.Empty);
            }
        }

        [Category("Custom"), Description("页签栏当前页改变后发生")]
        public event EventHandler TabBarSelectedIndexChanged;

        protected virtual void OnTabBarSelectedIndexChanged(EventArgs e)
        {
            EventHandler h = TabBarSelectedIndexChanged;
            if (h != null) h(this, e);
        }

        /// <summary>
        /// -1 (no tab selected) is ignored.
        /// </summary>
        void tabBar_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 用户点页签, 或派生窗体直接设 tabBar.SelectedIndex
            if (tabBar.SelectedIndex >= 0)
                TabBarSelectedIndex = tabBar.SelectedIndex;
        }

        void tabBar_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= tabBar.TabCount) return;
            bool sel = e.Index == tabBar.SelectedIndex;
            Color back = sel ? Util.SelectDownColor : tabBar.BackColor;
            using (SolidBrush b = new SolidBrush(back))
                e.Graphics.FillRectangle(b, e.Bounds);
            // Disabled wins over selected. A selected tab gets white text on SelectDownColor.
            Color fore = !tabBar.Enabled ? Util.DisableColor : sel ? Color.White : tabBar.ForeColor;
            TextRenderer.DrawText(e.Graphics, tabBar.TabPages[e.Index].Text, tabBar.Font, e.Bounds, fore,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
        #endregion

        #region 窗体状态
        /// <summary>
        /// 窗体状态: Default 设计时的样子, Demo 占满屏幕工作区, FullScreen 无边框占满整个屏幕,
        /// Normal/Maximized/Minimized 同 WindowState, Close 关闭窗体.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WindowStage WindowStage
        {
            get { return windowStage; }
            set
            {
                // The same stage returns early; the window is not laid out again.
                if (value == windowStage) return;
                if (!designSaved)
                {
                    // 第一次离开 Default 时记下设计时的位置和边框, 回到 Default/Normal 时恢复
                    designSaved = true;
                    designBounds = Bounds;
                    designBorder = FormBorderStyle;
                }
                windowStage = value;
                // Taken from the form's current position, so Demo and FullScreen fill the monitor
                // the form is on.
                Screen screen = Screen.FromControl(this);
                switch (value)
                {
                    case WindowStage.Default:
                    case WindowStage.Normal:
                        // The design border is restored before Bounds, so the saved size applies
                        // with that border.
                        FormBorderStyle = designBorder;
                        WindowState = FormWindowState.Normal;
                        Bounds = designBounds;
                        break;
                    case WindowStage.Demo:
                        FormBorderStyle = designBorder;
                        WindowState = FormWindowState.Normal;
                        Bounds = screen.WorkingArea;
                        break;
                    case WindowStage.FullScreen:
                        // WindowState is set to Normal first, so the Bounds that follow apply to
                        // the shown window.
                        WindowState = FormWindowState.Normal;
                        FormBorderStyle = FormBorderStyle.None;
                        Bounds = screen.Bounds;
                        break;
                    case WindowStage.Maximized:
                        FormBorderStyle = designBorder;
                        WindowState = FormWindowState.Maximized;
                        break;
                    case WindowStage.Minimized:
                        // Minimized leaves the border and bounds as they are.
                        WindowState = FormWindowState.Minimized;
                        break;
                    case WindowStage.Close:
                        // windowStage already reads Close when Close() runs.
                        Close();
                        break;
                }
            }
        }
        #endregion

        /// <summary>消息过滤 (MainForm 的 IMessageFilter): 不拦截, 消息照常分发</summary>
        public virtual bool PreFilterMessage(ref Message m)
        {
            // Returning false lets every message be dispatched.
            return false;
        }
    }
}
