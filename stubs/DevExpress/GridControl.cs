// DevExpress 대용(stand-in): GridControl 은 WinForms DataGridView 이며,
// MainView(GridView)의 컬럼과 옵션대로 DataSource(DataTable)를 보여 준다.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            RowHeadersVisible = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public new object DataSource
        {
            get { return base.DataSource; }
            // The GridView's columns and options are copied only when DataSource is assigned.
            // Later changes to the view therefore do not appear until DataSource is set again. A
            // DevExpress GridControl instead keeps following its view's columns and options as
            // they change.
            set
            {
                GridView objView = MainView as GridView;
                if (objView != null)
                {
                    ApplyView(objView);
                }
                base.DataSource = value;
            }
        }

        // GridView 의 컬럼과 옵션을 DataGridView 에 옮긴다.
        private void ApplyView(GridView objView)
        {
            ReadOnly = !objView.OptionsBehavior.Editable;
            if (objView.RowHeight > 0)
            {
                RowTemplate.Height = objView.RowHeight;
            }
            if (objView.ColumnPanelRowHeight > 0)
            {
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                ColumnHeadersHeight = objView.ColumnPanelRowHeight;
            }
            if (objView.Appearance.Row.Options.UseFont && objView.Appearance.Row.Font != null)
            {
                DefaultCellStyle.Font = objView.Appearance.Row.Font;
            }
            AutoSizeColumnsMode = objView.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;

            AutoGenerateColumns = objView.Columns.Count == 0;
            Columns.Clear();
            foreach (GridColumn objColumn in objView.Columns)
            {
                Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = objColumn.FieldName,
                    DataPropertyName = objColumn.FieldName,
                    HeaderText = objColumn.Caption ?? objColumn.FieldName,
                    Width = objColumn.Width,
                    Visible = objColumn.Visible
                });
            }
        }

        // 행 위의 마우스 클릭은 (DataGridView 처리가 끝난 뒤) 뷰의 RowClick 이 된다.
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            GridView objView = MainView as GridView;
            if (objView != null && HitTest(e.X, e.Y).RowIndex >= 0)
            {
                objView.RaiseRowClick(new RowClickEventArgs(e));
            }
        }

        // DataGridView 는 Enter 를 다음 행 이동으로 쓰므로 뷰의 KeyPress('\r')로 돌린다.
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                OnKeyPress(new KeyPressEventArgs('\r'));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                return ProcessDialogKey(e.KeyData);
            }
            return base.ProcessDataGridViewKey(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            MainView?.RaiseKeyPress(e);
        }
    }
}
