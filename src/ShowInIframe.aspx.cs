/*
 * Shows a page that loads the address from the url query value into an iframe, but only when it
 * resolves to an absolute http or https address.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class ShowInIframe : ProjBasePage
{
    protected override bool IsCheckLogin
    {
        get
        {
            return false;
        }
    }
    
	protected void Page_Load(object sender, EventArgs e)
	{
        string sURL = GetQueryString<string>("url", "", true);
        //只顯示http/https網址，相對網址以本頁網址補成完整網址
        Uri oURL;
        // Relative values such as page.aspx resolve against the request URL; in any other case src
        // stays unset.
        if (sURL != "" && Uri.TryCreate(Request.Url, sURL, out oURL) && (oURL.Scheme == Uri.UriSchemeHttp || oURL.Scheme == Uri.UriSchemeHttps))
        {
            IframePage.Attributes["src"] = oURL.AbsoluteUri;
        }
    }  
}
