public partial class SysRegister
{
    protected System.Web.UI.WebControls.FileUpload FileUpload1;

    protected System.Web.UI.WebControls.Button Button1;

    protected System.Web.UI.WebControls.TextBox txbCompany;

    protected System.Web.UI.WebControls.TextBox txbExDate;

    protected System.Web.UI.HtmlControls.HtmlForm form1;
}
