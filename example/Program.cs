using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraEditors;

namespace WELVILIA.Example
{
    static class Program
    {
        /// <summary>
        /// 주소 XML(documents 마다 address_name, x, y)을 읽어 주소 선택 창을 띄우고,
        /// 창이 닫히면 고른 행의 주소, X, Y 를 출력한다(Esc 로 닫으면 빈 값).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);

            XmlDocument objXmlDocument = new XmlDocument();
            objXmlDocument.Load(args.Length > 0 ? args[0] : "addresses.xml");

            TextEdit txtAddress = new TextEdit();
            TextEdit txtX = new TextEdit();
            TextEdit txtY = new TextEdit();

            using (frmSelectAddress objForm = new frmSelectAddress(txtAddress, txtX, txtY, objXmlDocument.SelectNodes("//documents")))
            {
                objForm.ShowDialog();
            }

            Console.WriteLine("주소: " + txtAddress.Text);
            Console.WriteLine("X: " + txtX.Text);
            Console.WriteLine("Y: " + txtY.Text);
        }
    }
}
