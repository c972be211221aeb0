/*
 * Registers an encrypted licence file against the company stored in the SysCompany table. On the
 * first request the page reads the first SysCompany row, shows its company name and, if a licence
 * is stored, decrypts it as XML and shows its expiry date. On upload, the file is decrypted with
 * the same key. The first child of lience gives the company name and the second gives the expiry
 * date. The licence is stored only when it has not expired and its company equals the stored,
 * non-empty name, and each outcome is reported through a startup alert script.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using sysBaseDAL.common;
using System.Xml;
using System.Text;
using System.IO;

public partial class SysRegister : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request; on postbacks the text boxes keep their view-state
        // values, so the database is not read again.
        if (!IsPostBack)
        {
            string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["SysBase"].ConnectionString;
            sqlHelper sqlHelper = new sqlHelper(connStr);
            try
            {
                DataTable dataTable = sqlHelper.getTableData("select top 1 * from SysCompany");
                if (dataTable.Rows.Count > 0)
                {
                    txbCompany.Text = dataTable.Rows[0]["sCompany"].ToString();
                    string licence = dataTable.Rows[0]["sLience"].ToString();

                    if (licence != "")
                    {
                        string xml = DEncrypt.Decrypt(licence, "LICENCE_KEY_PLACEHOLDER");

                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(xml);
                        XmlNode lience = xmlDoc.SelectSingleNode("lience");
                        // The second child of lience holds the expiry date, the same position
                        // Button1_Click reads; a licence that fails to decrypt or parse lands in
                        // the catch below.
                        txbExDate.Text = lience.ChildNodes[1].InnerText;

                    }
                }

            }
            catch (Exception ee)
            {
                string message = ee.Message;
                // Line breaks are stripped and the text JavaScript-encoded so the message fits
                // inside the double-quoted alert literal without ending the script string early.
                message = message.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
                message = HttpUtility.JavaScriptStringEncode(message);
                ClientScript.RegisterStartupScript(GetType(), "", "<script>alert(\"" + message + "\");</script>");
            }

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            string sz;
            try
            {
                // Encoding.Default decodes the upload with the server's default code page.
                StreamReader sr = new StreamReader(FileUpload1.FileContent, Encoding.Default);
                sz = sr.ReadToEnd();
                sr.Close();
            }
            catch
            {
                ClientScript.RegisterStartupScript(GetType(), "", "<script>alert(\"证书上传失败\");</script>");
                return;
            }
            try
            {
                string xml = DEncrypt.Decrypt(sz, "LICENCE_KEY_PLACEHOLDER");

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xml);
                XmlNode lience = xmlDoc.SelectSingleNode("lience");
                XmlNode cy = lience.ChildNodes[0];
                XmlNode ce = lience.ChildNodes[1];
                string scompany = cy.InnerText;
                string sa = ce.InnerText;

                DateTime exDate = Convert.ToDateTime(sa);
                // A date-only value such as 2030-01-01 parses to midnight, so the licence is
                // rejected from the start of that day.
                if (DateTime.Now > exDate)
                {
                    ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('证书已过期，注册失败！');</script>");
                    return;
                }

                string connStr = System.Configuration.ConfigurationManager.ConnectionStrings["SysBase"].ConnectionString;
                sqlHelper sqlHelper = new sqlHelper(connStr);

                DataTable dataTable = sqlHelper.getTableData("select top 1 sCompany from SysCompany");

                if (dataTable.Rows.Count == 0)
                {
                    ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('请先设置公司名称');</script>");
                    return;
                }
                // An empty stored name is rejected on its own, so it can never match a licence
                // whose company element is also empty.
                if (dataTable.Rows[0]["sCompany"].ToString() == "")
                {
                    ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('请先设置公司名称');</script>");
                    return;
                }
                if (dataTable.Rows[0]["sCompany"].ToString() != scompany)
                {
                    ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('公司名称不符，注册失败！');</script>");
                    return;
                }
                // The encrypted text, not the decrypted XML, is saved, which is why Page_Load
                // decrypts it again; single quotes are doubled to keep it inside the SQL literal,
                // and with no WHERE clause every SysCompany row is updated.
                sqlHelper.commExec("update SysCompany set sLience='" + sz.Replace("'", "''") + "'");
                txbExDate.Text = sa;
                ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('注册成功！');</script>");

            }
            catch
            {
                // Decryption, XML, missing-node, date-parse and database errors all end here and
                // are shown as an invalid licence.
                ClientScript.RegisterStartupScript(GetType(), "", "<script>alert(\"证书不合法，注册失败\");</script>");
            }
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "", "<script>alert('请选择文件')</script>");
        }
    }
}
