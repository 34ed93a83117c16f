using DevExpress.XtraGrid.Columns;

namespace WELVILIA
{
    /// <summary>
    /// 그리드 컬럼 구성 정보
    /// </summary>
    static class GridColumnInfo
    {
        /// <summary>
        /// 주소 선택 그리드(frmSelectAddress, 폭 371) 컬럼 : 주소, X, Y
        /// </summary>
        /// <param name="pColumns">GridView 의 Columns</param>
        public static void SetSelectAddressTableGrid(GridColumnCollection pColumns)
        {
            pColumns.Clear();
            pColumns.AddVisible("주소", "주소").Width = 195;
            pColumns.AddVisible("X", "X").Width = 80;
            pColumns.AddVisible("Y", "Y").Width = 80;
        }
    }
}
