<%@ Page Language="C#" Inherits="Account_ChangePasswordSuccess" %>
<!DOCTYPE html>
<html>
<head><title>Change Password</title></head>
<body>
    <h1>Change Password</h1>
    <p>Your password has been changed successfully.</p>
</body>
</html>
