<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm1.aspx.cs" Inherits="MoveBus.WebForm1" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>上传安卓系统包</title>
</head>
<body>
    <form id="form1" runat="server">
        <div>
            口令：<asp:TextBox ID="txtUserName" runat="server" TextMode="Password"></asp:TextBox>
            <asp:FileUpload ID="filefolder" runat="server" />
            <asp:Button ID="btnUpdate" runat="server" Text="上传" OnClick="btnUpdate_Click" />
        </div>
    </form>
</body>
</html>
