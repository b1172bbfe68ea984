/*
 * Poll service. Each poll's counts are stored as one pipe-separated string in the vote table.
 * Submit adds one vote per session, and VoteValueList returns the stored counts. A session flag
 * keyed by the poll id records that the session has voted. A repeat Submit changes nothing and
 * returns the current counts with "+" appended to the first entry.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Services;
using PelsaVio.Data;
using PelsaVio.Web;

/// <summary>
/// WS_Vote 的摘要说明
/// </summary>
[WebService(Namespace = "http://tempuri.org.sr/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
 [System.Web.Script.Services.ScriptService]
public class WS_Vote : System.Web.Services.WebService
{
    // Votes on the same poll are read, counted and written back one at a time, so that no vote is lost.
    private static readonly object voteLock = new object();

    public WS_Vote()
    {
    }

    /// <summary>
    /// 调查投票
    /// </summary>
    /// <param name="voteId">投票编号</param>
    /// <param name="valueList">1|1|0|1|1</param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] Submit(string voteId, string valueList)
    {
        int voteIdInt = 0;
        // The parsed number serves only as a check. The original string is what goes into the
        // queries and the session key.
        if (Int32.TryParse(voteId, out voteIdInt))
        {
            string[] tempVoteValue = null;

            if (VoteValidate(voteId)) //不为空已经投票
            {
                tempVoteValue = VoteValueList(voteId);
                // The "+" tells the caller that this session had already voted.
                tempVoteValue[0] += "+";
            }
            else
            {
                #region 赋值
                PelsaVio.Data.DbFactory factory = new PelsaVio.Data.DbFactory();
                IDb driverDb = factory.DriverDb();
                lock (voteLock)
                {
                    driverDb.Open();
                    DataRow row = driverDb.TopRow("LabelStr,ValueStr", "vote", string.Format("voteId={0}", voteId), "");

                    if (row == null)
                    {
                        driverDb.Close();
                        return null;
                    }

                    string[] labelList = row["LabelStr"].ToString().Split('|');
                    string[] valueConfigList = row["ValueStr"].ToString().Split('|');

                    // Outer pipes are trimmed, and only positions present in both lists are
                    // counted. For example, stored "3|5" with input "|1|0|1|" gives three flags, a
                    // length of 2, and a new stored value of "4|5".
                    string[] valueConfigListTemp = valueList.Trim('|').Split('|');
                    int length = Math.Min(valueConfigListTemp.Length, valueConfigList.Length);
                    for (int i = 0; i < length; i++)
                    {
                        // Any entry other than exactly "1" leaves that option's count unchanged.
                        if (valueConfigListTemp[i] == "1")
                        {
                            int singleValue = Convert.ToInt32(valueConfigList[i]) + 1;
                            valueConfigList[i] = singleValue.ToString();
                        }
                    }

                    string valueConfigListStr = string.Join("|", valueConfigList);

                    tempVoteValue = valueConfigList;
                    string[,] attrAndValue ={
                                            {"ValueStr",valueConfigListStr, "NText", "0"}
                                        };

                    driverDb.Update("Vote", attrAndValue, string.Format("VoteId ={0}", voteId));
                    driverDb.Close();
                }

                // The flag is set only after a successful write. An unknown poll returns null
                // earlier and leaves the session free to vote.
                Session[voteId + "vote"] = "1";
                #endregion
            }

            return tempVoteValue;

        }
        else
            return null;

    }

    /// <summary>
    /// 投票项列表
    /// </summary>
    /// <param name="voteId"></param>
    /// <returns></returns>
    [WebMethod(EnableSession = true)]
    public string[] VoteValueList(string voteId)
    {
        int voteIdInt = 0;
        // Returns the stored counts without checking or setting the session flag. It returns null
        // for a non-numeric id or an unknown poll.
        if (Int32.TryParse(voteId, out voteIdInt))
        {

            #region 赋值
            PelsaVio.Data.DbFactory factory = new PelsaVio.Data.DbFactory();
            IDb driverDb = factory.DriverDb();
            driverDb.Open();
            DataRow row = driverDb.TopRow("ValueStr", "vote", string.Format("voteId={0}", voteId), "");

            if (row == null)
            {
                driverDb.Close();
                return null;
            }

            string[] valueConfigList = row["ValueStr"].ToString().Split('|');

            driverDb.Close();

            #endregion

            return valueConfigList;
        }
        else
            return null;

    }

    protected bool VoteValidate(string voteId)
    {
        // Any non-null value counts as a vote; Submit stores "1".
        if (Session[voteId + "vote"] == null)//没投票记录 return false
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
