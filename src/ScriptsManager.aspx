<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ScriptsManager.aspx.cs" Inherits="Common_ScriptsManager" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>JavaScript合併壓縮</title>
    <script type="text/javascript" src="Scripts/jquery-core.min.js"></script>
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
		<div id="divMsg"></div>
	</div>
	<script type="text/javascript">
		$(function () {
			//選項
			var $option = $("#divOption");
			$.each(JSON.parse($option.attr("source")), function (key, text) {
				$option.append("<label><input type='radio' name='option' value='" + key + "'" + (key == "1" ? " checked='checked'" : "") + " />" + text + "</label> ");
			});
			//合併壓縮
			$("#btnCombine").click(function () {
				var files = $(".chkFileList:checked").map(function () { return this.value; }).get().join("|||");
				$.getJSON($("#ScriptsManager").attr("url"), { action: "doCombine", files: files, option: $option.find(":checked").val() }, function (oMsg) {
					$("#divMsg").html(oMsg.msg);
				});
			});
		});
	</script>
</body>
</html>
