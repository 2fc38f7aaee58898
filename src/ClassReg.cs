using System;
using Microsoft.Win32;

namespace PelsaRel
{
    //The program's settings under HKEY_CURRENT_USER\Software\SeltatecIM
    public class ClassReg
    {
        private RegistryKey key;

        public ClassReg()
        {
            key = Registry.CurrentUser.CreateSubKey("Software\\SeltatecIM");
        }

        //Reads 1/0 as written by WriteRegInt and "true"/"false" as written by frmMain
        public bool ReadRegBool(string strName, bool blDefault)
        {
            string strValue = Convert.ToString(key.GetValue(strName, ""));
            bool blValue;
            int intValue;
            if (bool.TryParse(strValue, out blValue))
            {
                return blValue;
            }
            if (int.TryParse(strValue, out intValue))
            {
                return intValue != 0;
            }
            return blDefault;
        }

        public int ReadRegInt(string strName, int intDefault)
        {
            int intValue;
            if (int.TryParse(Convert.ToString(key.GetValue(strName, "")), out intValue))
            {
                return intValue;
            }
            return intDefault;
        }

        public string ReadRegStr(string strName, string strDefault)
        {
            return Convert.ToString(key.GetValue(strName, strDefault));
        }

        public void WriteRegBool(string strName, bool blValue)
        {
            key.SetValue(strName, blValue ? 1 : 0);
        }

        public void WriteRegInt(string strName, int intValue)
        {
            key.SetValue(strName, intValue);
        }

        public void WriteRegStr(string strName, string strValue)
        {
            key.SetValue(strName, strValue);
        }

        //Mono's Close also drops every other open handle to the key (frmMain's constructor holds one),
        //so write the values out and leave the handle to the collector
        public void CloseReg()
        {
            key.Flush();
        }
    }
}
