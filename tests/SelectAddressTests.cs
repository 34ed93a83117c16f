/*
 * Opens frmSelectAddress with three address rows and drives its grid as a DataGridView. Each test
 * sends input by calling protected handlers through reflection and then pumping messages. It then
 * checks that the form was disposed and what the three text boxes hold. The boxes start with
 * marker text so the Escape test can show they were left untouched.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;

namespace WELVILIA.Tests
{
    public class SelectAddressTests
    {
        private readonly TextEdit m_txtAddress = new TextEdit { Text = "전" };
        private readonly TextEdit m_txtX = new TextEdit { Text = "x0" };
        private readonly TextEdit m_txtY = new TextEdit { Text = "y0" };

        // 지오코딩 응답 모양의 주소 3건으로 창을 띄운다.
        private frmSelectAddress Show(out GridControl objGrid)
        {
            XmlDocument objXml = new XmlDocument();
            objXml.LoadXml("<result>"
                + "<documents><address_name>서울 중구 세종대로 110</address_name><x>126.97</x><y>37.56</y></documents>"
                + "<documents><address_name>경기 성남시 분당구 판교역로 166</address_name><x>127.11</x><y>37.39</y></documents>"
                + "<documents><address_name>부산 해운대구 우동 1411</address_name><x>129.16</x><y>35.16</y></documents>"
                + "</result>");
            frmSelectAddress objForm = new frmSelectAddress(m_txtAddress, m_txtX, m_txtY, objXml.SelectNodes("//documents"));
            objForm.Show();
            // Processes pending messages so the grid has laid out its rows before cell rectangles
            // are measured.
            Application.DoEvents();
            // The grid is expected to be the form's first control.
            objGrid = (GridControl)objForm.Controls[0];
            return objForm;
        }

        private static void Call(Control objControl, string strMethod, object objArgs)
        {
            // Looks up a non-public instance method of DataGridView whose one parameter is the
            // argument's runtime type. MouseEventArgs, Keys or KeyEventArgs therefore pick the
            // matching overload, and Invoke runs it on the control. DoEvents then lets queued
            // work, such as closing the form, run.
            typeof(DataGridView).GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { objArgs.GetType() }, null)
                .Invoke(objControl, new[] { objArgs });
            Application.DoEvents();
        }

        // 창이 닫히고 세 칸에 주어진 값이 들어 있다.
        private void AssertClosedWith(frmSelectAddress objForm, string strAddress, string strX, string strY)
        {
            // A form opened with Show is disposed when it closes, so IsDisposed shows it was
            // closed.
            Assert.True(objForm.IsDisposed);
            Assert.Equal(new[] { strAddress, strX, strY }, new[] { m_txtAddress.Text, m_txtX.Text, m_txtY.Text });
        }

        [Fact]
        public void ClickOnSecondRowFillsBoxesAndCloses()
        {
            GridControl objGrid;
            frmSelectAddress objForm = Show(out objGrid);
            Assert.Equal(3, objGrid.Rows.Count);
            Assert.Equal(new[] { "주소", "X", "Y" }, new[] { objGrid.Columns[0].HeaderText, objGrid.Columns[1].HeaderText, objGrid.Columns[2].HeaderText });

            // The rectangle of column 0 in row 1, the second address. The point 5 pixels inside it
            // lands in that cell.
            System.Drawing.Rectangle objCell = objGrid.GetCellDisplayRectangle(0, 1, false);
            MouseEventArgs objMouse = new MouseEventArgs(MouseButtons.Left, 1, objCell.X + 5, objCell.Y + 5, 0);
            // Down, up and click are sent in the order a single left click delivers them.
            Call(objGrid, "OnMouseDown", objMouse);
            Call(objGrid, "OnMouseUp", objMouse);
            Call(objGrid, "OnMouseClick", objMouse);

            AssertClosedWith(objForm, "경기 성남시 분당구 판교역로 166", "127.11", "37.39");
        }

        [Fact]
        public void EnterOnSecondRowFillsBoxesAndCloses()
        {
            GridControl objGrid;
            frmSelectAddress objForm = Show(out objGrid);
            // Setting the current cell selects the second row without a mouse before Enter is
            // sent.
            objGrid.CurrentCell = objGrid.Rows[1].Cells[0];

            Call(objGrid, "ProcessDialogKey", Keys.Enter);

            AssertClosedWith(objForm, "경기 성남시 분당구 판교역로 166", "127.11", "37.39");
        }

        [Fact]
        public void EscapeClosesAndLeavesBoxes()
        {
            GridControl objGrid;
            frmSelectAddress objForm = Show(out objGrid);

            // Escape is sent as a key-up. The boxes must keep their starting text 전, x0 and y0.
            Call(objGrid, "OnKeyUp", new KeyEventArgs(Keys.Escape));

            AssertClosedWith(objForm, "전", "x0", "y0");
        }
    }
}
