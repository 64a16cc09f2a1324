<%-- 登入替代頁: 代替系統的登入, 只把使用者代號存入 Session, 不檢查密碼 --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        Session["LoginUserId"] = txtUserId.Text;
        Response.Redirect("MainPage.aspx?Sel=Sample2XLS");
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /></head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtUserId" runat="server" />
        <asp:Button ID="btnLogin" runat="server" Text="登入" OnClick="btnLogin_Click" />
    </form>
</body>
</html>
