/*
 * Base page for the site's pages. Before a page builds, it sends visitors who are not signed in to
 * the forms login page, unless a subclass overrides the check to false. It also gives subclasses
 * typed query string reading, the page path and an error log file.
 */
using System;
using System.Web;
using System.Web.Security;

//網站頁面的基底類別
public class ProjBasePage : System.Web.UI.Page
{
    //是否需要登入
    protected virtual bool IsCheckLogin
    {
        get
        {
            return true;
        }
    }

    protected override void OnPreInit(EventArgs e)
    {
        if (IsCheckLogin && !Request.IsAuthenticated)
        {
            FormsAuthentication.RedirectToLoginPage();
        }
        base.OnPreInit(e);
    }

    //取得QueryString的值，沒有值時傳回預設值
    protected T GetQueryString<T>(string sName, T oDefault)
    {
        return GetQueryString<T>(sName, oDefault, false);
    }

    protected T GetQueryString<T>(string sName, T oDefault, bool bDecode)
    {
        string sValue = Request.QueryString[sName];
        // A missing or empty parameter gives the default, so "?id=" acts like no id.
        if (string.IsNullOrEmpty(sValue))
        {
            return oDefault;
        }
        if (bDecode)
        {
            sValue = HttpUtility.UrlDecode(sValue);
        }
        // Unparsable text, such as "abc" for an int, throws rather than falling back to the
        // default.
        return (T)Convert.ChangeType(sValue, typeof(T));
    }

    //頁面本身的網址
    protected string GetPageUrl()
    {
        return Request.Path;
    }

    //寫入錯誤記錄 App_Data/ErrorLog.txt
    protected void WriteErrorLog(Exception ex)
    {
        string sDir = Server.MapPath("~/App_Data");
        System.IO.Directory.CreateDirectory(sDir);
        // The folder is created first so the append does not fail on a fresh site; an entry can
        // span many lines, since the exception text includes its stack trace.
        System.IO.File.AppendAllText(System.IO.Path.Combine(sDir, "ErrorLog.txt"), DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + ex + Environment.NewLine);
    }
}
