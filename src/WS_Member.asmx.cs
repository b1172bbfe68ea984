/*
 * Script-callable member service that shares the page session. Login checks the name and password
 * before handing them to MemberLogin, Out ends the login, and Validate reports who is logged in.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Services;
using PelsaVio.Web;

[WebService(Namespace = "http://tempuri.org.sr/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class WS_Member : System.Web.Services.WebService
{
    public WS_Member()
    {
    }

    [WebMethod(EnableSession = true)]
    public bool Login(string memberName, string password)
    {
        string userName = memberName;
        string passWord = password;

        // isInvalidName is true when the name fails the pattern; only names of up to 12 ASCII
        // letters or digits pass.
        bool isInvalidName = !Strings.RegexValid(userName, @"^[a-zA-Z0-9]{0,12}$");

        // The name pattern also matches an empty string, so emptiness is rejected separately here
        // before MemberLogin is called.
        if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(passWord) || isInvalidName)
            return false;

        return MemberLogin.Login(userName, passWord);
    }

    [WebMethod(EnableSession = true)]
    public void Out()
    {
        MemberLogin.Out();
    }


    [WebMethod(EnableSession = true)]
    public string Validate()
    {
        // When no member is logged in, the caller receives the four-letter string "null", not a
        // null value.
        if (MemberLogin.Validate())
        {
            return MemberLogin.GetMemberName();
        }
        else
            return "null";
    }
}
