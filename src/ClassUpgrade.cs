using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace PelsaRel
{
    //Fetches the installer and its published MD5 from the web server
    public class ClassUpgrade
    {
        private string strMD5 = "";

        public void GetSetup()
        {
            using (WebClient client = new WebClient())
            {
                client.DownloadFile("http://" + frmMain.strServer + "/setup.exe", frmMain.SetupPath);
            }
        }

        //setup.md5 holds the hex digest, maybe followed by the file name
        public void GetMD5()
        {
            using (WebClient client = new WebClient())
            {
                string strText = client.DownloadString("http://" + frmMain.strServer + "/setup.md5");
                strMD5 = strText.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[0].ToLower();
            }
        }

        public string MD5SUM()
        {
            return strMD5;
        }

        public string MD5SUMFromFile()
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream file = File.OpenRead(frmMain.SetupPath))
            {
                return BitConverter.ToString(md5.ComputeHash(file)).Replace("-", "").ToLower();
            }
        }
    }
}
