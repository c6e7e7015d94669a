// Stands in for the video channel SDK (Rcs): a channel with nothing to show.
using System;

namespace Rcs
{
    /// <summary>
    /// OpenChannelView answers Failed at once and no view is ever open, so the audio callback is
    /// never called.
    /// </summary>
    public class Channel : IDisposable
    {
        public enum AudioAction
        {
            Create,
            Play,
            Release
        }

        public enum LoadResult
        {
            Success,
            Cancelled,
            Redirected,
            Failed,
            Closed
        }

        public delegate void ChannelAudioHandler(AudioAction action, string filename, string id);

        public class Params
        {
            public string GroupId { get; set; }
            public string ChannelId { get; set; }
            public string VideoId { get; set; }
        }

        private Ads m_defaultAdsActionHandler;
        private ChannelAudioHandler m_audioHandler;

        public Channel(Session session, string clientId)
        {
        }

        public void SetDefaultAdsActionHandler(Ads ads)
        {
            m_defaultAdsActionHandler = ads;
        }

        public void SetChannelAudioCallback(ChannelAudioHandler audioHandler)
        {
            m_audioHandler = audioHandler;
        }

        public void OpenChannelView(Params parameters, Action<LoadResult> onLoaded)
        {
            onLoaded(LoadResult.Failed);
        }

        public bool IsChannelViewOpened()
        {
            return false;
        }

        public void Dispose()
        {
            m_defaultAdsActionHandler = null;
            m_audioHandler = null;
        }
    }
}
