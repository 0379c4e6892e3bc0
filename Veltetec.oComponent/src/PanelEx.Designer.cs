namespace Veltetec.oComponent
{
    partial class PanelEx
    {
       private System.Windows.Forms.Label label1;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Yellow;
            this.label1.Location = new System.Drawing.Point(180, 199);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "①";
            this.label1.Visible = false;
            // 
            // PanelEx
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.label1);
            this.Name = "PanelEx";
            this.Size = new System.Drawing.Size(216, 226);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
