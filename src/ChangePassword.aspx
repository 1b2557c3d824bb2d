<%@ Page Language="C#" Inherits="Account_ChangePassword" %>
<!DOCTYPE html>
<html>
<head><title>Change Password</title></head>
<body>
    <form runat="server">
        <asp:ChangePassword ID="ChangeUserPassword" runat="server" SuccessPageUrl="ChangePasswordSuccess.aspx" />
    </form>
</body>
</html>
