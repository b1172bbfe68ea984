/*
 * Serves a four-digit numeric code as a PNG image and stores the same text in Session["code"] for
 * later comparison. Page_Load gets the digits from RndNum, which draws each index through
 * NextIndex from a cryptographic generator. ValidateCode then draws the digits, writes the image
 * bytes and ends the response.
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
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;

public partial class web_Code : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //写入session值，显示随机数
        string vnum = RndNum(4);
        Session["code"] = vnum;
        ValidateCode(vnum);
    }

    /// <summary>
    ///图片验证码生成函数
    /// </summary>
    /// <param name="VNum">字符验证码</param>
    private void ValidateCode(string VNum)
    {
        // The width allows 9.5 pixels per character, truncated by the cast, so four digits give a
        // 38×18 bitmap.
        int rw = (int)(VNum.Length * 9.5); //验证码宽度
        int imageW = rw; //图片宽度
        int imageH = 18; //图片高度
        Bitmap image = new Bitmap(imageW, imageH); //定义位图
        Graphics g = Graphics.FromImage(image); //装载图片
        using (Font font = new Font("宋体", 12))
        using (SolidBrush brush = new SolidBrush(Color.Red))
        {
            g.DrawString(VNum, font, brush,0,0);
        }
        
        //将图片以png方式输出
        MemoryStream ms = new MemoryStream();
        image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
        // ClearContent drops any buffered page output so only the PNG bytes are sent.
        Response.ClearContent();
        Response.ContentType = "image/Png";
        Response.BinaryWrite(ms.ToArray());
        // The objects are disposed before Response.End, because in classic ASP.NET End aborts the
        // thread and code after it does not run.
        g.Dispose();
        image.Dispose();
        Response.End();

    }
    /// <summary>
    /// 返回指定位数的随机数
    /// </summary>
    /// <param name="VcodeNum">随机数位数</param>
    /// <returns>指定位数的随机数</returns>
    public string RndNum(int VcodeNum)
    {
        //生成随机数字符串
        string Vchar = "0,1,2,3,4,5,6,7,8,9";
        string[] VcArray = Vchar.Split(',');
        string VNum = "";
        int temp = -1; //记录上次随机数是否时，避免生成几个同样的随机数
        using (RandomNumberGenerator rand = RandomNumberGenerator.Create())
        {
            // When a digit equals the one before it, the whole code is thrown away and RndNum
            // starts again, so no two neighbouring digits are equal. "3381" would be redrawn,
            // while "3813" is kept. A count of zero or less returns "".
            for (int i = 1; i < VcodeNum + 1; i++)
            {
                int t = NextIndex(rand, VcArray.Length);
                if (temp != -1 && temp == t)
                {
                    return RndNum(VcodeNum);
                }
                temp = t;
                VNum += VcArray[t];
            }
        }
        return VNum;
    }

    /// <summary>
    /// 返回小于指定上限的安全随机数
    /// </summary>
    private static int NextIndex(RandomNumberGenerator rand, int maxValue)
    {
        byte[] buffer = new byte[4];
        // Rejection sampling keeps the result uniform. For maxValue 10, uint.MaxValue % 10 is 5,
        // so limit is 4294967290, and draws at or above it are repeated so each remainder 0–9 is
        // equally likely. maxValue must be positive, or the modulo divides by zero.
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxValue);
        uint value;
        do
        {
            rand.GetBytes(buffer);
            value = BitConverter.ToUInt32(buffer, 0);
        } while (value >= limit);
        return (int)(value % (uint)maxValue);
    }
}
