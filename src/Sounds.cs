/*
 * Reads a sound-disable flag from the registry. It creates the focus, select and mini-select UI
 * sounds only when that flag is the string "0"; otherwise their fields are left null.
 */
using Microsoft.Win32;
using System.Data.SqlClient;
using System;
using System.Data;
using Microsoft.MediaCenter.UI;
using System.IO.IsolatedStorage;
using Microsoft.MediaCenter.Hosting;
using Microsoft.MediaCenter;
using System.Xml.Serialization;

namespace MovieCollector_MCE
{
    public class Sounds
    {
        private Sound _focus;
        private Sound _select;
        private Sound _miniselect;
        string regvalue;

        public Sound Focus
        {
            get { return _focus; }
            set { _focus = value; }
        }

        public Sound Select
        {
            get { return _select; }
            set { _select = value; }
        }

        public Sound MiniSelect
        {
            get { return _miniselect; }
            set { _miniselect = value; }
        }

        public Sounds()
        {
            string regpath = @"HKEY_LOCAL_MACHINE\Software\Cynolia.com\Movie\MCE";
            string regpath64 = @"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Cynolia.com\Movie\MCE";
            try
            {
                // If the key or value is missing, GetValue returns null and ToString throws, so
                // the catch retries the 32-bit registry view under Wow6432Node.
                regvalue = Registry.GetValue(regpath, "Disable Sounds", null).ToString();
            }
            catch (Exception E)
            {
                E.ToString();
                // Convert.ToString turns a null result into an empty string, which matches no
                // check below and leaves every sound unset.
                regvalue = Convert.ToString(Registry.GetValue(regpath64, "Disable Sounds", null));

            }
            if (regvalue == "0")
            {
                _focus = new Sound("res://ehres!Focus_a.wav");
            }

            if (regvalue == "0")
            {
                _select = new Sound("res://ehres!Select_a.wav");
            }
            if (regvalue == "0")
            {
                _miniselect = new Sound("res://ehres!MiniSelect_a.wav");
            }
        }
    }
}
