using System;
using System.IO;
using System.Net;

namespace PelsaRel
{
    //Sends and fetches shared files on the file server (plain FTP, passive)
    public class FtpClient
    {
        private NetworkCredential credential;
        private string strHost;
        private string strGroup = Guid.NewGuid().ToString();

        public FtpClient(string strUser, string strPassword, string strRemoteHost)
        {
            credential = new NetworkCredential(strUser, strPassword);
            strHost = strRemoteHost;
        }

        private FtpWebRequest Request(string strRemoteName, string strMethod)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://" + strHost + "/" + Uri.EscapeDataString(strRemoteName).Replace("%2F", "/"));
            request.Method = strMethod;
            request.Credentials = credential;
            request.UsePassive = true;
            request.UseBinary = true;
            request.ConnectionGroupName = strGroup;
            return request;
        }

        //Stores the file under a name unique to this upload and returns that name (spaces written !_!)
        public string Upload(string strLocalFile, string strRemoteFolder, string strUser)
        {
            string strName = (strUser + "_" + DateTime.Now.Ticks + "_" + Path.GetFileName(strLocalFile)).Replace(" ", "!_!");
            if (strRemoteFolder != "")
            {
                strName = strRemoteFolder + "/" + strName;
            }
            FtpWebRequest request = Request(strName, WebRequestMethods.Ftp.UploadFile);
            using (FileStream file = File.OpenRead(strLocalFile))
            using (Stream stream = request.GetRequestStream())
            {
                file.CopyTo(stream);
            }
            request.GetResponse().Close();
            return strName;
        }

        public void Download(string strRemoteName, string strLocalFile)
        {
            using (WebResponse response = Request(strRemoteName, WebRequestMethods.Ftp.DownloadFile).GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (FileStream file = File.Create(strLocalFile))
            {
                stream.CopyTo(file);
            }
        }

        //Closes the connection the transfers kept open
        public void Disconnect()
        {
            ServicePointManager.FindServicePoint(new Uri("ftp://" + strHost)).CloseConnectionGroup(strGroup);
        }
    }
}
