/*
 * Describes one video encoding preset in which only resolution, frame rate and audio bit rate are
 * stored and serialized. Width, Height and VideoBitRate are computed from Resolution, and the bit
 * rate also uses the frame rate. Codecs, aspect ratio, sample rate and channel count are fixed
 * values. Each setter raises change notifications for every derived property that reads it, so
 * bindings to Width, Height, VideoBitRate and Description refresh when a stored value changes.
 */
using Newtonsoft.Json;
using System;
using Solrovan;
using PodCasts.Infrastructure.Domain;
using PodCasts.Settings.Properties;
using CommonUtils;
using CommonUtils.Helpers;

namespace PodCasts.Settings.Models.Templates
{
    /// <summary>Шаблон видео-кодирования</summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class VideoEncodingTemplate : BaseNotifier, IVideoEncodingTemplate
    {
        /// <summary>Значения по умолчанию для шаблона</summary>
        public static VideoEncodingTemplate Default => new VideoEncodingTemplate
        {
            Resolution = VideoResolution.FullHD,
            FrameRate = 30,
            AudioBitRate = AudioBitRate.Mb_256,
        };

        /// <summary>Ширина кадра</summary>
        public uint Width
        {
            // Maps each resolution to a 16:9 frame width. A value matching none of the six cases
            // throws ArgumentOutOfRangeException, for example an integer cast to the enum.
            get
            {
                switch (Resolution)
                {
                    case VideoResolution.LD:
                        return 640;
                    case VideoResolution.VGA:
                        return 854;
                    case VideoResolution.HD:
                        return 1280;
                    case VideoResolution.FullHD:
                        return 1920;
                    case VideoResolution.QHD:
                        return 2560;
                    case VideoResolution.UHD:
                        return 3840;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(Resolution), Resolution, null);
                }
            }
        }

        /// <summary>Высота кадра</summary>
        public uint Height
        {
            // Must cover the same cases as Width so the pair stays consistent: FullHD gives
            // 1920x1080 and UHD gives 3840x2160.
            get
            {
                switch (Resolution)
                {
                    case VideoResolution.LD:
                        return 360;
                    case VideoResolution.VGA:
                        return 480;
                    case VideoResolution.HD:
                        return 720;
                    case VideoResolution.FullHD:
                        return 1080;
                    case VideoResolution.QHD:
                        return 1440;
                    case VideoResolution.UHD:
                        return 2160;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(Resolution), Resolution, null);
                }
            }
        }

        /// <summary>Кодек видео</summary>
        public VideoCodec VideoCodec { get; } = VideoCodec.Avc;


        /// <summary>Битрейт видео</summary>
        public VideoBitRate VideoBitRate
        {
            get
            {
                // Frame rates of 48 and above pick the higher bit rate of each pair. For example,
                // FullHD at 30 gives High_8000 and at 60 gives High_12000; 47.9 still counts as
                // low.
                var highFrameRate = FrameRate >= 48;
                switch (Resolution)
                {
                    case VideoResolution.LD:
                        return highFrameRate ? VideoBitRate.High_1500 : VideoBitRate.High_1000;
                    case VideoResolution.VGA:
                        return highFrameRate ? VideoBitRate.High_4000 : VideoBitRate.High_2500;
                    case VideoResolution.HD:
                        return highFrameRate ? VideoBitRate.High_7500 : VideoBitRate.High_5000;
                    case VideoResolution.FullHD:
                        return highFrameRate ? VideoBitRate.High_12000 : VideoBitRate.High_8000;
                    case VideoResolution.QHD:
                        return highFrameRate ? VideoBitRate.High_24000 : VideoBitRate.High_16000;
                    case VideoResolution.UHD:
                        return highFrameRate ? VideoBitRate.High_60000 : VideoBitRate.High_40000;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(Resolution), Resolution, null);
                }
            }
        }

        /// <summary>Кодек аудио</summary>
        public AudioCodec AudioCodec { get; } = AudioCodec.Aac;

        /// <summary>Соотношение сторон кадра видео</summary>
        public AspectRatio AspectRatio { get; } = AspectRatio.SixteenToNine;

        /// <summary>Частота дискретизации аудио дорожки</summary>
        public uint Rate { get; } = 48000;

        /// <summary>Количество аудио каналов</summary>
        public int AudioChannels { get; } = 2;


        #region Properties

        [JsonProperty(PropertyName = "resolution")]
        public VideoResolution Resolution
        {
            get { return _resolution; }
            set
            {
                // Skipping an equal value keeps listeners from being told about a change that did
                // not happen.
                if (value == _resolution) return;
                _resolution = value;
                // Width, Height, VideoBitRate and Description all read Resolution, so each needs
                // its own notification. Any new property derived from Resolution must be added to
                // this list too.
                OnPropertyChanged();
                OnPropertyChanged(nameof(Width));
                OnPropertyChanged(nameof(Height));
                OnPropertyChanged(nameof(VideoBitRate));
                OnPropertyChanged(nameof(Description));
            }
        }

        [JsonProperty(PropertyName = "frameRate")]
        public double FrameRate
        {
            get { return _frameRate; }
            set
            {
                // double.Equals compares exactly, so setting 29.97 twice is skipped, while any
                // tiny difference raises notifications.
                if (value.Equals(_frameRate)) return;
                _frameRate = value;
                OnPropertyChanged();
                // Only VideoBitRate and Description depend on frame rate; Width and Height do not.
                OnPropertyChanged(nameof(VideoBitRate));
                OnPropertyChanged(nameof(Description));
            }
        }

        [JsonProperty(PropertyName = "audioBitRate")]
        public AudioBitRate AudioBitRate
        {
            get { return _audioBitRate; }
            set
            {
                if (value == _audioBitRate) return;
                _audioBitRate = value;
                OnPropertyChanged();
                // Description is the only derived value that includes the audio bit rate.
                OnPropertyChanged(nameof(Description));
            }
        }
        #endregion


        #region Calculated properties

        /// <summary>
        /// Reads Width, Height and VideoBitRate, so an unmatched Resolution makes this throw as
        /// well. The text pieces come from the Description and GetDescription extension helpers.
        /// </summary>
        public string Description => $"{Width}x{Height} {FrameRate.Description()}, {VideoCodec.GetDescription()} {VideoBitRate.GetDescription()}, {AudioCodec.GetDescription()} {AudioBitRate.GetDescription()}";
 
        #endregion


        #region private members

        /// <summary>
        /// These initial values match Default, so a template made with new, or loaded from JSON
        /// that lacks some keys, gets FullHD, 30 fps and Mb_256.
        /// </summary>
        private VideoResolution _resolution = VideoResolution.FullHD;
        private double _frameRate = 30;
        private AudioBitRate _audioBitRate = AudioBitRate.Mb_256;

        #endregion
    }
}
