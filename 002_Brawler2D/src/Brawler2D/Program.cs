using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace Brawler2D
{
#if WINDOWS || LINUX
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            #region Retail Version Setup
            if (GlobalEV.CREATE_RETAIL_VERSION || GlobalEV.CREATE_DEMO_VERSION || GlobalEV.CREATE_CONSOLE_QA_VERSION)
            {
                GlobalEV.PRELOAD_ALL_DATA = false;
                GlobalEV.ENABLE_ONLINE_CHEAT = false;
                GlobalEV.DEBUG_MODE = false;
                GlobalEV.UNLOCK_ALL_SKILLS = false;
                GlobalEV.INFINITE_PURCHASE_POWER = false;
                GlobalEV.RANDOMIZE_ONEPLAYER_SWAPPING = false;
                GlobalEV.DISABLE_ONEPLAYER_SWAPPING = false;
                GlobalEV.UNLOCK_ALL_EQUIPMENT = false;
                GlobalEV.UNLOCK_ALL_LEVELS = false;
                GlobalEV.ENABLE_DROP_IN = false;
                GlobalEV.UNLOCK_MASTERIES = false;
                GlobalEV.UNLOCK_ALL_ITEMS = false;
                GlobalEV.DISABLE_CRASH_LOGS = false;
                GlobalEV.ENABLE_FMOD_PROFILING = false;
                GlobalEV.UNLOCK_ALL_MONOLITHS = false;
                GlobalEV.DISABLE_WARMONGER_DIALOGUE_TEST = false;
                GlobalEV.DISABLE_GALVOBEX_SPLASH = false;
                GlobalEV.SET_PREBUILD_PLAYER_LEVEL = 0;
                GlobalEV.IS_LQA = false;
                GlobalEV.TRACE_SAVES = false;
            }
            if(GlobalEV.CREATE_CONSOLE_QA_VERSION)
            {
                GlobalEV.DISABLE_CRASH_LOGS = true;
            }
            #endregion

            #region Settings setup

            if (GlobalEV.GENERATE_CRASH_DUMPS == true)
            {
                var cmd = System.Diagnostics.Process.Start("cmd", "/C procdump.exe /accepteula -ma -e -w Brawler2D.exe %HOMEPATH%\\Documents\\");
            }

            #endregion

            //If we are running as an Online Arcade Server
            if (GlobalEV.ONLINE_ARCADE_MODE)
            {
                GlobalEV.ENABLE_DROP_IN = true;
                GlobalEV.DISABLE_ONEPLAYER_SWAPPING = true;
            }

            if (BlitNet.DRM)
            {
                var dummySteam = SteamManager.Instance;

                using (var game = new GameController(args))
                {
                    if (GlobalEV.DISABLE_CRASH_LOGS == false || GameController.runningFromEditor)
                    {
                        var generateCrashLog = true;
                        try
                        {
                            game.Run();
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                var dateString = DateTime.Now.ToString("dd_MM_yyyy__HH_mm_ss", System.Globalization.CultureInfo.GetCultureInfo("en-US").DateTimeFormat);
                                var path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Example Studio\\Full Metal Furies\\Crash Logs\\";

                                if (!Directory.Exists(path))
                                    Directory.CreateDirectory(path);

                                path = path + "CrashLog_" + dateString + ".txt";
                                using (StreamWriter writer = new StreamWriter(path, false))
                                {
                                    writer.WriteLine(e.ToString());
                                }
                            }
                            catch (Exception)
                            {
                                generateCrashLog = false;
                                MessageBox.Show("Your game has encountered an error and failed to generate a crash log.  Please take a screenshot of this game error and send it to support@studio.example.\n\nERROR: " + e.Message, "Game Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }

                            if (generateCrashLog)
                                MessageBox.Show("Your game has encountered an error and a crash log has been generated in the game save folder.  Please view the Readme.txt file for more information.\n\nERROR: " + e.Message, "Game Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    else
                        game.Run();
                }
            }
            else
                MessageBox.Show("Please launch Full Metal Furies from the client", "Launch Error", MessageBoxButtons.OK);

        }
    }
#endif
}
