<%@ Page Language="C#" AutoEventWireup="true" Inherits="SysRegister" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>系统注册</title></head>
<body>
    <form id="form1" runat="server">
        公司名称：<asp:TextBox ID="txbCompany" runat="server" ReadOnly="true" /><br />
        到期日期：<asp:TextBox ID="txbExDate" runat="server" ReadOnly="true" /><br />
        <asp:FileUpload ID="FileUpload1" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="注册" OnClick="Button1_Click" />
    </form>
</body>
</html>
