// DevExpress 대용(stand-in): DevExpress.XtraEditors.TextEdit 를 WinForms TextBox 로 대신한다.
namespace DevExpress.XtraEditors
{
    public class TextEdit : System.Windows.Forms.TextBox
    {
    }
}
