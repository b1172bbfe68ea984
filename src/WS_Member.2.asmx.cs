using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using PelsaVio.Web;

[WebService(Namespace = "http://tempuri.org.sr/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class WS_Member : System.Web.Services.WebService {

    public WS_Member()
    {

    }

    [WebMethod(EnableSession = true)]
    public bool Login(string memberName, string password)
    {
        string Name = memberName;
        string Password = password;
        // Names are limited to ASCII letters and digits, at most 12 characters; anything else is
        // rejected before login is tried.
        bool RegExp = !Strings.RegexValid(Name, @"^[a-zA-Z0-9]{0,12}$");
        if (string.IsNullOrEmpty(Name) || string.IsNullOrEmpty(Password) || RegExp)
        {
            return false;
        }
        else
        {
            return MemberLogin.Login(Name,Password);
        }
        
    }

    [WebMethod(EnableSession = true)]
    public void Out()
    {
    	MemberLogin.Out();
    }

    [WebMethod(EnableSession = true)]
    public string Validate()
    {
    	if(MemberLogin.Validate())
    	{
        	return MemberLogin.GetMemberName();
    	}
    	else
    	{
    		// Returns the text "null", not a null value, when no member is logged in; callers must
    		// compare against that string.
    		return "null";
    	}
    }
}
