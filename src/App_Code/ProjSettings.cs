/*
 * Builds the JSON message {kind, msg} for the client, first replacing each @File.Key@ token in the
 * text with the global resource of that name.
 */
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;

//專案設定
public static class ProjSettings
{
    public enum MsgKinds { Sucessful, Failed }

    //訊息物件(JSON)，@檔名.鍵值@ 換成全域資源的值
    public static string GenMsgObj(MsgKinds oKind, string sMsg)
    {
        sMsg = Regex.Replace(sMsg, @"@(\w+)\.(\w+)@", m => (string)HttpContext.GetGlobalResourceObject(m.Groups[1].Value, m.Groups[2].Value));
        return new JavaScriptSerializer().Serialize(new { kind = oKind.ToString(), msg = sMsg });
    }
}
