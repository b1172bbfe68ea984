using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using PelsaVio.Web;
using PelsaVio.Data;

/// <summary>
/// WS_Vote 的摘要说明
/// </summary>
[WebService(Namespace = "http://tempuri.org.sr/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class WS_Vote : System.Web.Services.WebService
{

    public WS_Vote()
    {
    }
    [WebMethod(EnableSession = true)]
    public string[] Submit(string voteId, string valueList)
    {
        int voteIdInt;
        if (int.TryParse(voteId, out voteIdInt))
        {
            string[] valueArr = null;

            if (VoteValidate(voteId))
            {
                valueArr = VoteValueList(voteId);
                valueArr[0] = valueArr[0] + "+";
            }
            else
            {
                DbFactory db = new DbFactory();
                IDb driverdb = db.DriverDb();
                driverdb.Open();
                DataRow dr = driverdb.TopRow("LabelStr,ValueStr", "vote", string.Format("voteId={0}", voteId), "");
                if (dr == null)
                {
                    driverdb.Close();
                    return null;
                }

                string[] labelArr = dr["LabelStr"].ToString().Split('|');
                string[] thisVoteValueArr = dr["ValueStr"].ToString().Split('|');
                string[] vls = valueList.Trim('|').Split('|');
                int valueListLength = vls.Length;
                for (int i = 0; i < valueListLength; i++)
                {
                    if (vls[i] == "1")
                    {
                        int thisValueNum = System.Convert.ToInt32(thisVoteValueArr[i]);
                        thisValueNum++;
                        thisVoteValueArr[i] = thisValueNum.ToString();
                    }
                }
                string thisVoteValueStr = string.Join("|", thisVoteValueArr);
                valueArr = thisVoteValueArr;
                string[,] vars = { {"ValueStr", thisVoteValueStr, "NText", "0"}
                };
                driverdb.Update("Vote", vars, string.Format("VoteId ={0}", voteId));

                driverdb.Close();
                Session[voteId + "vote"] = "1";
            }
            return valueArr;
        }
        else
        {
            return null;
        }
    }
    [WebMethod(EnableSession = true)]
    public string[] VoteValueList(string voteId)
    {
        int voteIdInt;
        if (int.TryParse(voteId, out voteIdInt))
        {
            DbFactory db = new DbFactory();
            IDb driverdb = db.DriverDb();
            driverdb.Open();

            DataRow dr = driverdb.TopRow("ValueStr", "vote", string.Format("voteId={0}", voteId), "");
            if (dr == null)
            {
                driverdb.Close();
                return null;
            }
            string[] thisVoteValueArr = dr["ValueStr"].ToString().Split('|');

            driverdb.Close();
            return thisVoteValueArr;
        }
        else
        {
            return null;
        }

    }
    protected Boolean VoteValidate(string voteId)
    {
        if (Session[voteId + "vote"] == null)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
