/*
 * Shows a borderless grid of candidate addresses and lets the user pick one, writing the choice
 * back into text boxes owned by the caller. The four-argument constructor turns the given XML
 * nodes into a table before the form loads, and the Load handler then binds that table to the
 * grid. Pressing Enter with exactly one selected row, or clicking a row, copies the focused row's
 * address, X and Y into the caller's boxes and closes the form. Escape closes the form without
 * writing anything.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;



namespace WELVILIA
{
    public partial class frmSelectAddress : Form
    {
        /// <summary>
        /// Each node is one candidate; its child elements are read by name.
        /// </summary>
        private XmlNodeList  m_pXnList;
        /// <summary>
        /// Scratch list holding the current node's children, overwritten on each iteration.
        /// </summary>
        private XmlNodeList  pXmlNodeList;
        private DataTable    m_pDataTable;

        /// <summary>
        /// Supplied by the caller; this form only sets their Text.
        /// </summary>
        private TextEdit     m_pTextAddress;
        private TextEdit     m_pTextX;
        private TextEdit     m_pTextY;

        public frmSelectAddress()
        {
            InitializeComponent();
        }

        public frmSelectAddress(TextEdit txtAddress, TextEdit txtStartX, TextEdit txtStartY, XmlNodeList xmlList)
        {
            InitializeComponent();

            m_pTextAddress = txtAddress;
            m_pTextX       = txtStartX;
            m_pTextY       = txtStartY;
            m_pXnList       = xmlList;

            SetAddressTable();

        }

        /// <summary>
        /// Creates one row per node. Children named address_name, x and y fill the 주소, X and Y
        /// columns, and any other children are ignored. A missing child leaves its column DBNull,
        /// and a repeated one overwrites the earlier value. For example, a node with address_name
        /// A, x 1 and y 2 yields the row (A, 1, 2).
        /// </summary>
        public void SetAddressTable()
        {
            // Starts from a fresh table, so calling this again does not accumulate rows.
            m_pDataTable = this.GetAddressTable();

            for(int i = 0; i < m_pXnList.Count; i++)
            {
                DataRow row = m_pDataTable.NewRow();


                pXmlNodeList = m_pXnList[i].ChildNodes;

                for (int inx = 0; inx < pXmlNodeList.Count; inx++)
                {
                    if (pXmlNodeList[inx].Name == "address_name")
                    {
                        row["주소"] = pXmlNodeList[inx].InnerText ;
                    }

                    if (pXmlNodeList[inx].Name == "x")
                    {
                    row["X"] = pXmlNodeList[inx].InnerText;
                    }

                    if (pXmlNodeList[inx].Name == "y")
                    {
                        row["Y"] = pXmlNodeList[inx].InnerText;
                    }
           
                }

                m_pDataTable.Rows.Add(row);
            }

            
        }

        private void frmSelectAddress_Load(object sender, EventArgs e)
        {
            // Columns are configured before the data source is bound.
            GridColumnInfo.SetSelectAddressTableGrid(GridViewData.Columns);
            this.GridControlData.DataSource = m_pDataTable;

        }

        private void GridControlData_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }



        private void GridViewData_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Enter arrives as a carriage return character.
            if (e.KeyChar == '\r')
            {
                // With zero or several selected rows, Enter does nothing and the form stays open.
                if (GridViewData.SelectedRowsCount == 1)
                {
                    // A DBNull cell converts to an empty string, so a missing coordinate clears
                    // that box.
                    m_pTextAddress .Text = GridViewData.GetFocusedRowCellValue("주소").ToString();
                    m_pTextX       .Text = GridViewData.GetFocusedRowCellValue("X"   ).ToString();
                    m_pTextY       .Text = GridViewData.GetFocusedRowCellValue("Y"   ).ToString();

                    this.Close();
                }
            }
        }

        private void GridViewData_RowClick(object sender, RowClickEventArgs e)
        {
            // Unlike the Enter path, a click copies the focused row with no check on the selection
            // count.
            m_pTextAddress .Text = GridViewData.GetFocusedRowCellValue("주소").ToString();
            m_pTextX       .Text = GridViewData.GetFocusedRowCellValue("X"   ).ToString();
            m_pTextY       .Text = GridViewData.GetFocusedRowCellValue("Y"   ).ToString();

            this.Close();
        }

        /// <summary>
        /// All three columns are strings, so coordinates keep the exact text read from the XML.
        /// </summary>
        private DataTable GetAddressTable()
        {
            return new DataTable
            {
                Columns = 
                { 
                    { "주소",   typeof(string)}, 
                    { "X", typeof(string)}, 
                    { "Y", typeof(string)},
  
                    
                }
            };
        }






    }

}
