/*
 * Shared AVPro Video types. It defines enums for alpha and stereo packing, orientation, file
 * format, video mapping, error codes and platform options, and the interfaces for a player, a
 * texture producer and a subtitle source. It also defines a struct giving a time range as a start
 * and a duration.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public enum AlphaPacking
    {
        None,
        TopBottom,
        LeftRight
    }

    public static class Android
    {
        public enum VideoApi
        {
            /// <summary>
            /// MediaPlayer is set to 1, so ExoPlayer is 2 and no member is 0; a zeroed VideoApi
            /// value matches neither.
            /// </summary>
            MediaPlayer = 1,
            ExoPlayer
        }
    }

    public enum ErrorCode
    {
        /// <summary>
        /// The values are explicit and spaced by 100, so comparisons against stored numbers don't
        /// depend on member order.
        /// </summary>
        None = 0,
        LoadFailed = 100,
        DecodeFailed = 200
    }

    public enum FileFormat
    {
        Unknown,
        HLS,
        DASH,
        SmoothStreaming
    }

    public interface IMediaPlayer
    {
        void OnEnable();
        void Update();
        void Render();
    }

    public interface IMediaProducer
    {
        int GetTextureCount();
        /// <summary>
        /// index defaults to 0, so GetTexture() called through the interface asks for the first
        /// texture.
        /// </summary>
        Texture GetTexture(int index = 0);
        int GetTextureFrameCount();
        bool SupportsTextureFrameCount();
        long GetTextureTimeStamp();
        bool RequiresVerticalFlip();
        Matrix4x4 GetYpCbCrTransform();
    }

    public interface IMediaSubtitles
    {
        bool LoadSubtitlesSRT(string data);
        int GetSubtitleIndex();
        string GetSubtitleText();
    }

    public enum Orientation
    {
        Landscape,
        LandscapeFlipped,
        Portrait,
        PortraitFlipped
    }

    public enum StereoEye
    {
        Both,
        Left,
        Right
    }

    public enum StereoPacking
    {
        None,
        TopBottom,
        LeftRight,
        CustomUV
    }

    public struct TimeRange
    {
        public float startTime;
        public float duration;
    }

    public enum VideoMapping
    {
        Unknown,
        Normal,
        EquiRectangular360,
        EquiRectangular180,
        CubeMap3x2
    }

    public static class WebGL
    {
        public enum ExternalLibrary
        {
            None,
            DashJs,
            HlsJs,
            Custom
        }
    }
}
