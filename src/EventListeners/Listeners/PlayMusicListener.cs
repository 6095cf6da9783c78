/*
 * Supplies an action that plays a file named by URL from the folder in the MUSIC_PATH setting. The
 * action returns without playing when URL is null, when INDIPENDENT_MUSIC_FLAG is "1", or while
 * the static shared player is still playing. Otherwise a new thread creates a fresh player, stores
 * it in the static field and starts playback. The string passed to the action is not used.
 * Exceptions raised while setting up are shown in a message box and printed to debug output.
 */
using STSP.Network;
using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using WMPLib;
using System.Windows.Forms;
namespace STSP.EventListeners.Listeners
{
    class PlayMusicListener:IListener
    {
        /// <summary>
        /// Shared by all instances, so a player started by one listener also blocks the others
        /// while it is playing.
        /// </summary>
        public static WindowsMediaPlayer wplayer;
        public String URL { set; get; }
        public Action<String> Action {
            get {
                return ((str) => {
                    // Built before the try block; a missing MUSIC_PATH gives just "\" as the
                    // prefix.
                    var musicPath = @ConfigurationManager.AppSettings.Get("MUSIC_PATH") + "\\";
                    try
                    {
                        // With URL set, a missing INDIPENDENT_MUSIC_FLAG setting makes Equals
                        // throw, and the catch below shows it in a message box.
                        if (URL == null || ConfigurationManager.AppSettings.Get("INDIPENDENT_MUSIC_FLAG").Equals("1")) { return; }
                        
                        if (wplayer != null)
                        {
                            if (wplayer.playState.Equals(WMPPlayState.wmppsPlaying))
                            {
                                return;
                            }
                        }
                        // The player is created on the new thread, and that thread overwrites the
                        // static field whenever playback starts.
                        Thread t = new Thread(new ThreadStart(() => {
                            wplayer = new WindowsMediaPlayer();
                            wplayer.URL = musicPath + URL;
                            Console.WriteLine("PlayMusicListener" + wplayer.URL);
                            wplayer.controls.play();
                        }));
                        t.Start();
                     }
                    catch (Exception ex)
                    {
                        MessageBox.Show("PlayMusicListener: "+ex.Message);
                        Debug.Print(ex.Message);
                    }
                });
            }
        }
    }
}
