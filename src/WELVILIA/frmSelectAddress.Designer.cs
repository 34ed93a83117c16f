namespace WELVILIA
{
    partial class frmSelectAddress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.GridControlData = new DevExpress.XtraGrid.GridControl();
            this.GridViewData = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.GridControlData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridViewData)).BeginInit();
            this.SuspendLayout();
            // 
            // GridControlData
            // 
            this.GridControlData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridControlData.Location = new System.Drawing.Point(0, 0);
            this.GridControlData.MainView = this.GridViewData;
            this.GridControlData.Name = "GridControlData";
            this.GridControlData.Size = new System.Drawing.Size(371, 200);
            this.GridControlData.TabIndex = 5;
            this.GridControlData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GridViewData});
            this.GridControlData.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridControlData_KeyUp);
            // 
            // GridViewData
            // 
            this.GridViewData.Appearance.Row.Font = new System.Drawing.Font("맑은 고딕", 9.5F);
            this.GridViewData.Appearance.Row.Options.UseFont = true;
            this.GridViewData.ColumnPanelRowHeight = 24;
            this.GridViewData.GridControl = this.GridControlData;
            this.GridViewData.Name = "GridViewData";
            this.GridViewData.OptionsBehavior.Editable = false;
            this.GridViewData.OptionsCustomization.AllowFilter = false;
            this.GridViewData.OptionsCustomization.AllowQuickHideColumns = false;
            this.GridViewData.OptionsMenu.EnableColumnMenu = false;
            this.GridViewData.OptionsView.ColumnAutoWidth = false;
            this.GridViewData.OptionsView.ShowGroupPanel = false;
            this.GridViewData.RowHeight = 26;
            this.GridViewData.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GridViewData_RowClick);
            this.GridViewData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GridViewData_KeyPress);
            // 
            // frmSelectAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 200);
            this.Controls.Add(this.GridControlData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmSelectAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmSelectCustomer";
            this.Load += new System.EventHandler(this.frmSelectAddress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GridControlData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridViewData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl GridControlData;
        private DevExpress.XtraGrid.Views.Grid.GridView GridViewData;
    }
}
