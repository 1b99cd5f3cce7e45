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
        if (sURL != "")
        {
            IframePage.Attributes["src"] = sURL;
        }
    }  
}
