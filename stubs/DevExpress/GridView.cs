// DevExpress 대용(stand-in): GridView 는 컬럼과 옵션, 이벤트만 가지며
// 실제 표시와 선택은 GridControl(DataGridView)이 맡는다.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        public event KeyPressEventHandler KeyPress;

        /// <summary>
        /// The body is empty, so nothing is held back between BeginInit and EndInit. The DevExpress
        /// view instead defers its updates until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal void RaiseKeyPress(KeyPressEventArgs e)
        {
            KeyPress?.Invoke(this, e);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    /// <summary>
    /// Only the mouse data is carried. The DevExpress class also gives the clicked row handle and
    /// hit information.
    /// </summary>
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }

    public class GridAppearance
    {
        public class AppearanceOptions
        {
            public bool UseFont { get; set; }
        }

        public class AppearanceObject
        {
            public Font Font { get; set; }
            public AppearanceOptions Options { get; } = new AppearanceOptions();
        }

        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    /// <summary>
    /// These customization and menu settings are only stored and the grid never reads them.
    /// Filtering, quick column hiding and the column menu are missing whatever they are set to,
    /// unlike DevExpress, where these flags switch those features.
    /// </summary>
    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        /// <summary>
        /// ShowGroupPanel is stored but never read, so no group panel is ever shown, unlike
        /// DevExpress.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : Base.BaseView
    {
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridAppearance Appearance { get; } = new GridAppearance();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;

        public event RowClickEventHandler RowClick;

        public int SelectedRowsCount
        {
            get { return GridControl == null ? 0 : GridControl.SelectedRows.Count; }
        }

        public object GetFocusedRowCellValue(string strFieldName)
        {
            DataGridViewRow objRow = GridControl?.CurrentRow;
            return objRow == null ? null : objRow.Cells[strFieldName].Value;
        }

        internal void RaiseRowClick(RowClickEventArgs e)
        {
            RowClick?.Invoke(this, e);
        }
    }
}
