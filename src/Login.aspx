<%@ Page Language="C#" Inherits="Account_Login" %>
<!DOCTYPE html>
<html>
<head><title>Log In</title></head>
<body>
    <form runat="server">
        <asp:Login ID="LoginUser" runat="server" />
        <p><asp:HyperLink ID="RegisterHyperLink" runat="server">Register</asp:HyperLink> if you don't have an account.</p>
    </form>
</body>
</html>
