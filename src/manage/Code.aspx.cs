/*
 * Serves a four-digit captcha as a PNG image. Page_Load gets the code from RndNum and stores it in
 * Session["code"], where the login page's validator compares it. ValidateCode then draws the code
 * in red and writes the image bytes as the whole response. RndNum picks each digit through
 * NextIndex, which reads a cryptographic random generator.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.Security.Cryptography;

public partial class manage_Code : System.Web.UI.Page
{
    #region Methods
    /*#
     * 开始生成验证码 和验证事件代码
     * */
    private void Page_Load(object sender, System.EventArgs e)
    {
        string vcode = RndNum(4);
        Session["code"] = vcode;
        ValidateCode(vcode); //生成验证码
    }

    private void ValidateCode(string VNum)
    {
        // Width is 9.5 px per character, floored: four digits give floor(38.0) = 38 px, on an 18
        // px high image.
        int codeW = (int)Math.Floor(VNum.Length * 9.5);
        Bitmap img = new Bitmap(codeW, 18);
        Graphics g = Graphics.FromImage(img);
        using (Font font = new Font("宋体", 12))
        using (SolidBrush brush = new SolidBrush(Color.Red))
            g.DrawString(VNum, font, brush, 0, 0);
        MemoryStream ms = new MemoryStream();
        //保存为PNG到内存流
        img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
        Response.ClearContent();
        Response.ContentType = "image/Png";
        Response.BinaryWrite(ms.ToArray());
        g.Dispose();
        img.Dispose();
        // Ending the response here stops any page markup from being sent after the image bytes.
        Response.End();
    }

    //#########随机产生数字型验证码算法[Begin]######################################
    
    public string RndNum(int VcodeNum)
    {
        string allChar = "0,1,2,3,4,5,6,7,8,9";
        string[] allCharArray = allChar.Split(',');
        string randomCode = "";
        int temp = -1;

        using (RandomNumberGenerator rand = RandomNumberGenerator.Create())
        {
            for (int i = 1; i < VcodeNum + 1; i++)
            {
                int t = NextIndex(rand, allCharArray.Length);
                // A digit equal to the one just before it discards the code and restarts
                // generation, so no two neighbouring digits match: 3,3 restarts, 3,5,3 is kept.
                if (temp != -1 && temp == t)
                {
                    return RndNum(VcodeNum);
                }
                temp = t;

                randomCode += allCharArray[t];
            }
        }
        return randomCode;
    }

    private static int NextIndex(RandomNumberGenerator rand, int max)
    {
        byte[] buffer = new byte[4];
        rand.GetBytes(buffer);
        // Four random bytes become an unsigned 32-bit number reduced modulo max, giving 0 to
        // max-1; with ten digits, 4294967295 gives index 5.
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
    }
    
    #endregion
}
