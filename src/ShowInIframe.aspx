<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ShowInIframe.aspx.cs" Inherits="ShowInIframe" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body class="hidden">
	<iframe id="IframePage" runat="server" name="IframePage" width="100%" height="100%" marginwidth="0" marginheight="0" frameborder="0" scrolling="auto"></iframe>
</body>
</html>
