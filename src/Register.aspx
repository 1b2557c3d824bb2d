<%@ Page Language="C#" Inherits="Account_Register" %>
<!DOCTYPE html>
<html>
<head><title>Register</title></head>
<body>
    <form runat="server">
        <asp:CreateUserWizard ID="RegisterUser" runat="server">
            <WizardSteps>
                <asp:CreateUserWizardStep ID="RegisterUserWizardStep" runat="server" />
                <asp:CompleteWizardStep runat="server" />
            </WizardSteps>
        </asp:CreateUserWizard>
    </form>
</body>
</html>
