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
        string f;
        string s;
        string m;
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
                regvalue = Registry.GetValue(regpath, "Disable Sounds", null).ToString();
            }
            catch (Exception E)
            {
                E.ToString();
                regvalue = Convert.ToString(Registry.GetValue(regpath64, "Disable Sounds", null));

            }
            if (regvalue == "0")
            {
                f = "res://ehres!Focus_a.wav";
                Sound Sfocus = new Sound(f);
                _focus = Sfocus;
            }

            if (regvalue == "0")
            {
                s = "res://ehres!Select_a.wav";
                Sound Sselect = new Sound(s);
                _select = Sselect;
            }
            if (regvalue == "0")
            {
                m = "res://ehres!MiniSelect_a.wav";
                Sound Saccept = new Sound(m);
                _miniselect = Saccept;
            }
        }
    }
}
