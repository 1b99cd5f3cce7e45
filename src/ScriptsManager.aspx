<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ScriptsManager.aspx.cs" Inherits="Common_ScriptsManager" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>JavaScript合併壓縮</title>
</head>
<body>
	<div id="ScriptsManager" runat="server" class="hidden main ui-widget-content">
		<div id="ScriptFieldset" runat="server">
		</div>
		<div class="toolbar">
			<div class="inlineblock" style="width: 49%; text-align: left">
				<div id="divOption" runat="server" class="buildControl inlineblock param" custom="radio" required="required"></div>
			</div>
			<div class="inlineblock" style="width: 49%; text-align: right">
				<input type="button" id="btnCombine" value="合併壓縮" />
			</div>
		</div>
	</div>
</body>
</html>
