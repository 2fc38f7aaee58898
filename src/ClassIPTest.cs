using System.Net.Sockets;

namespace PelsaRel
{
    //Tells whether the messaging, file and web servers can be reached
    public class ClassIPTest
    {
        public bool CheckXMPP()
        {
            return CanConnect(frmMain.strServer, 5222);
        }

        public bool CheckFtp()
        {
            return CanConnect("ftp." + frmMain.strServer, 21);
        }

        public bool CheckWeb()
        {
            return CanConnect(frmMain.strServer, 80);
        }

        private static bool CanConnect(string strHost, int intPort)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    return client.ConnectAsync(strHost, intPort).Wait(3000) && client.Connected;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
