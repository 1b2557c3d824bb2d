<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>Home</title></head>
<body>
    <h1>Welcome</h1>
    <ul>
        <li><a href="Login.aspx">Log in</a></li>
        <li><a href="Register.aspx">Register</a></li>
        <li><a href="ChangePassword.aspx">Change password</a></li>
    </ul>
</body>
</html>
