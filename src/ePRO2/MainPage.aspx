<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MainPage.aspx.cs" Inherits="Sample2XLS" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:Button ID="ASPxButton1" runat="server" Text="下載" OnClick="ASPxButton1_Click" />
    </form>
</body>
</html>
