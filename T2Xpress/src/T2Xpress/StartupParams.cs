/*
 * Parses the command line once at startup into the static ConfigFile value and reports whether the
 * program should go on. ParseStartUpParams returns true for no arguments or a valid "-f file"
 * pair, and false after ShowUsage has shown a help or error box.
 */
using System;
using System.Windows.Forms;

namespace T2Xpress
{
    public class StartupParams
    {
        static string                   m_configFile;

        static public string ConfigFile
        {
            get { return m_configFile; }
            set { m_configFile = value; }
        }

        public static bool ParseStartUpParams(string[] args)
        {
            // ConfigFile is reset on every call, so an empty string means no file was given.
            m_configFile = "";
            if (args == null || args.Length == 0)
                return true;

            try
            {
                for (int i=0; i<args.Length; i++)
                {
                    if (args[i] == "h" || args[i] == "-h" || args[i] == "?" || args[i] == "-?")
                    {
                        ShowUsage(false, "");
                        return false;
                    }
                    else if (args[i] == "-f")
                    {
                        // "-f" consumes the next argument as the filename; when repeated, the last
                        // one wins.
                        i++;
                        if (i >= args.Length)
                            throw new ApplicationException(
                                "Filename is missing.");
                        m_configFile = args[i];
                    }
                    else // Unknown parameter
                        throw new ApplicationException(
                            "Unsupported commandline argument.");
                }
            }
            catch (Exception e)
            {
                // Both a missing filename and an unknown argument end up here, with their message
                // shown above the usage text.
                ShowUsage(true, e.Message);
                return false;
            }

            return true;
        }

        static private void ShowUsage(bool error, string message)
        {
            string usage;

            usage = message + "\n" + "Usage:\n";
            usage += "  T2Xpress [-f config_file]";

            if(error)
                MessageBox.Show(
                    usage,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            else
                MessageBox.Show(
                    usage,
                    "Usage",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
        }
    }
}
