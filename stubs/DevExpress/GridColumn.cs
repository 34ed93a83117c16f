// DevExpress 대용(stand-in): 그리드 컬럼 정보(필드명, 제목, 폭, 표시 여부)만 담는다.
using System.Collections.Generic;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; } = 75;
        public bool Visible { get; set; }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn AddVisible(string strFieldName, string strCaption)
        {
            GridColumn objColumn = new GridColumn { FieldName = strFieldName, Caption = strCaption, Visible = true };
            Add(objColumn);
            return objColumn;
        }
    }
}
