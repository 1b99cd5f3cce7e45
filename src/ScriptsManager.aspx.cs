/*
 * Serves a page that lists the site's unminified JavaScript files as checkboxes and, when called
 * with action=doCombine, joins the chosen files, packs them at a chosen encoding level, puts the
 * minified jQuery core and jQuery UI files in front, and writes the result to Scripts\script.js.
 * Page_Load reads the query string first, answers a combine request with only the result message,
 * and otherwise renders the file list and the encoding options. File names that reach doCombine
 * pass through GetScriptPath, which keeps every read inside the Scripts folder.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BaseClass;
using Resources;

public partial class Common_ScriptsManager : ProjBasePage
{
    /// <summary>
    /// Raw query-string values filled by GetRequestValue; each one is an empty string when its key
    /// is absent.
    /// </summary>
    private string m_Action;
    private string m_Files;
    private string m_Option;

    //抓取變數值
    private void GetRequestValue()
    {
        m_Action = GetQueryString<string>("action", "");
        m_Files = GetQueryString<string>("files", "");
        m_Option = GetQueryString<string>("option", "");
    }
    protected override bool IsCheckLogin
    {
        get
        {
            return false;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        GetRequestValue();

        // Response.End stops page processing, so a combine request never reaches the rendering
        // code below and its response holds only the message from doCombine.
        switch (m_Action)
        {
            case "doCombine":
                    Response.Clear();
                    Response.Write(doCombine(m_Files, m_Option));
                    Response.End();
                break;
        }

        if (!IsPostBack)
        {
            ScriptsManager.Attributes["url"] = GetPageUrl();

            ScriptFieldset.InnerHtml = htmlFileList();

            // The keys match the option values that doCombine switches on.
            divOption.Attributes["source"] = "{\"1\":\"None\",\"2\":\"Numeric\",\"3\":\"Mid\",\"4\":\"Normal\"}";
        }
    }

    //建立ScriptFile
    private string htmlFileList()
    {
        string htmlFileList = "";
        // Files whose names appear here are rendered already checked.
        string[] noSqueeze = new string[] {"jquery-core.min.js"
            , "jquery-ui.min.js"
            , "jquery.cookie.js"
            , "jquery.noty.js"
            , "jquery.ui.custom.js"
            , "jquery.ui.datepicker.l10n.js"
            , "jquery.ui.pagination.js"
            , "jquery.ui.timepicker.js"
            , "jquery.ui.timepicker.l10n.js"
            , "jquery.validate.js"
            , "json2.js"};

        string[] fileEntries = System.IO.Directory.GetFiles(Request.PhysicalApplicationPath + "Scripts");
        int num = 1;
        htmlFileList += "<fieldset style='padding:5px'>";
        htmlFileList += "<legend><a onclick='$(this).parents(\"fieldset\").find(\"input:checkbox\").prop(\"checked\", true);return false;' href='javascript:void(0);'>全選</a>&nbsp;&nbsp;<a onclick='$(this).parents(\"fieldset\").find(\"input:checkbox\").prop(\"checked\", false);return false;' href='javascript:void(0);'>取消</a></legend>";
        htmlFileList += "<table style='width:100%;table-layout:fixed'><tr>";
        htmlFileList += "<td style='vertical-align:top'>";
        for (int i = 0; i < fileEntries.Length; i++)
        {
            // Skips the generated script.js so the output is never offered as input, and skips any
            // path containing .min; for example app.min.js is left out while app.js is listed.
            if (System.IO.Path.GetFileName(fileEntries[i]) != "script.js" && fileEntries[i].Contains(".js") && !fileEntries[i].Contains(".min"))
            {
                // Each checkbox value is the file's full physical path, and num gives every
                // checkbox a unique name and id, starting at 1.
                htmlFileList += "<div><input type='checkbox' " + (noSqueeze.Contains(System.IO.Path.GetFileName(fileEntries[i])) ? "checked='checked'" : "") + " class='chkFileList' name='chkFileList" + num + "' id='chkFileList" + num + "' value='" + fileEntries[i] + "' /><label for='chkFileList" + num + "'>" + System.IO.Path.GetFileName(fileEntries[i]) + "</label></div>";
                num += 1;
            }
        }
        htmlFileList += "</td>";

        htmlFileList += "</tr></table>";
        htmlFileList += "</fieldset>";
        return htmlFileList;
    }

    //取得Scripts目錄下的檔案完整路徑
    private string GetScriptPath(string sFile)
    {
        string sBase = System.IO.Path.GetFullPath(Request.PhysicalApplicationPath + "Scripts\\");
        // Path.Combine keeps a rooted sFile unchanged, so the full paths sent by the checkboxes
        // work, and GetFullPath collapses .. segments before the prefix check; for example
        // ..\web.config resolves above Scripts and is rejected.
        string sPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(sBase, sFile));
        if (!sPath.StartsWith(sBase, StringComparison.OrdinalIgnoreCase))
        {
            throw new UnauthorizedAccessException("File is not in the Scripts folder: " + sFile);
        }
        return sPath;
    }

    private string doCombine(string sFiles, string sOption)
    {
        string sMsg;

        try
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            //合併
            foreach (string sFile in sFiles.Split(new string[] { "|||" }, StringSplitOptions.None))
            {
                // Names are split on "|||" with empty entries kept, so an empty files value or a
                // trailing separator gives an empty name that resolves to the Scripts folder
                // itself; reading it fails and the catch returns the failure message. Files are
                // concatenated in the given order with no separator.
                System.IO.StreamReader sr = new System.IO.StreamReader(GetScriptPath(sFile), System.Text.Encoding.UTF8);
                sb.Append(sr.ReadToEnd());
                sr.Dispose();
                sr.Close();
            }

            //壓縮
            Dean.Edwards.ECMAScriptPacker.PackerEncoding oPackerEncodings = Dean.Edwards.ECMAScriptPacker.PackerEncoding.None;
            // Any option other than 1 to 4, including an empty one, keeps the None encoding set
            // above.
            switch (sOption)
            {
                case "1":
                    oPackerEncodings = Dean.Edwards.ECMAScriptPacker.PackerEncoding.None;
                    break;
                case "2":
                    oPackerEncodings = Dean.Edwards.ECMAScriptPacker.PackerEncoding.Numeric;
                    break;
                case "3":
                    oPackerEncodings = Dean.Edwards.ECMAScriptPacker.PackerEncoding.Mid;
                    break;
                case "4":
                    oPackerEncodings = Dean.Edwards.ECMAScriptPacker.PackerEncoding.Normal;
                    break;
            }
            Dean.Edwards.ECMAScriptPacker oPacker = new Dean.Edwards.ECMAScriptPacker(oPackerEncodings, true, false);
            string packedSource = oPacker.Pack(sb.ToString());

            //補上jquery
            sb = new System.Text.StringBuilder();

            // The two jQuery files are added after packing and left unchanged, each followed by a
            // line break, so they come before the packed code in script.js.
            System.IO.StreamReader sr1 = new System.IO.StreamReader(Request.PhysicalApplicationPath + "Scripts\\jquery-core.min.js", System.Text.Encoding.UTF8);
            sb.AppendLine(sr1.ReadToEnd());
            sr1.Dispose();
            sr1.Close();

            System.IO.StreamReader sr2 = new System.IO.StreamReader(Request.PhysicalApplicationPath + "Scripts\\jquery-ui.min.js", System.Text.Encoding.UTF8);
            sb.AppendLine(sr2.ReadToEnd());
            sr2.Dispose();
            sr2.Close();

            sb.AppendLine(packedSource);
            packedSource = sb.ToString();

            // Overwrites any earlier script.js; the size reported below is read back from this
            // file in bytes and then formatted by ConvSize.
            System.IO.File.WriteAllBytes(Request.PhysicalApplicationPath + "Scripts\\script.js", System.Text.Encoding.UTF8.GetBytes(packedSource));

            //檢視檔案大小
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(Request.PhysicalApplicationPath + "Scripts\\script.js");
            long psize = fileInfo.Length;


            sMsg = ProjSettings.GenMsgObj(ProjSettings.MsgKinds.Sucessful, "@l10n_Common.excuteSuccess@&nbsp;壓縮後大小：" + BaseClass.Convert.ConvSize(psize));
        }
        catch (Exception en)
        {
            // Any failure, such as a path rejected by GetScriptPath or a missing file, is logged
            // and returned as a failure message with the exception text instead of propagating.
            WriteErrorLog(en);
            sMsg = ProjSettings.GenMsgObj(ProjSettings.MsgKinds.Failed, "@l10n_Common.excuteFailed@<br/>" + en.Message);
        }

        return sMsg;
    }
}
