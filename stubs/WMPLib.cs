// Stand-in for the Windows Media Player audio device: it keeps the URL and its play state, and
// play() sets the state to playing. No sound is made.
namespace WMPLib
{
    public enum WMPPlayState { wmppsUndefined, wmppsPlaying }

    public class WindowsMediaPlayer
    {
        public WindowsMediaPlayer() { controls = new WindowsMediaPlayerControls(this); }
        public string URL { get; set; }
        public WMPPlayState playState { get; internal set; }
        public WindowsMediaPlayerControls controls { get; }
    }

    public class WindowsMediaPlayerControls
    {
        readonly WindowsMediaPlayer player;
        internal WindowsMediaPlayerControls(WindowsMediaPlayer player) { this.player = player; }
        public void play() { player.playState = WMPPlayState.wmppsPlaying; }
    }
}
