// Stand-in for the PelsaRel installer: the web server offers it as setup.exe for the upgrade.
// It installs nothing; it says what it is and appends that line to setup.log in its working folder.
using System;
using System.IO;

class Setup
{
    static void Main()
    {
        string strLine = DateTime.Now + " stand-in for the PelsaRel installer: nothing installed";
        Console.WriteLine(strLine);
        File.AppendAllText("setup.log", strLine + Environment.NewLine);
    }
}
