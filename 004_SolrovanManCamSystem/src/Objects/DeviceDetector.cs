/*
 * Watches an audio device for the presence of signal. StartCheck opens the device, primes two
 * filters per channel and registers this object as a sample processor. Each incoming audio buffer
 * is read as 16-bit samples, then filtered, rectified and smoothed per channel, and reduced to one
 * peak level in dB. That level is sent out through OnUpdateIndicatorLevel at a limited rate and
 * compared with TopLevelValue and BottomLevelValue to flip SignalExists, which raises
 * OnChangeDeviceDetectorStatus. A GPI state change raises the same event, and detectors compare
 * equal by Id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Solrovan.SolrovanMedia;

using Solrovan.ManCamSystem;

using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.Objects
{
    public class DeviceDetector : ICustomItem, Solrovan.SolrovanMedia.IDmSampleProcessor
    {
        public event ChangeDeviceDetectorStatus OnChangeDeviceDetectorStatus;
        public event UpdateIndicatorLevel OnUpdateIndicatorLevel;
        /// <summary>
        /// Both constructors set this to a new GUID, and equality and hashing use it.
        /// </summary>
        string id;
        public string name;
        public string DetectorId;
        public string ResDeviceId;
        public bool SignalExists;
        public DetectorType DetectorType;
        public bool UseGpi;
        public int? GpiBit;
        //Parameters for gpi
        bool gpiState = false;

        //Parameters for check
        public int TopLevelValue = -10;
        /// <summary>
        /// These are dB levels: reaching TopLevelValue turns the signal on, staying at or below
        /// BottomLevelValue for BottomLevelResponsePeriod milliseconds turns it off, and a level in
        /// between changes nothing.
        /// </summary>
        public int BottomLevelValue = -20;
        public double BottomLevelResponsePeriod = 50;//Ms

        /// <summary>
        /// A channel whose flag is false is still filtered and averaged but is left out of the
        /// peak.
        /// </summary>
        public bool UsingLeftChannel = true;
        public bool UsingRightChannel = true;

        public string GpiName = string.Empty;

        public bool TestMode;

        //Internal variables
        IDmDevice PhysDevice = null;

        /// <summary>
        /// This holds the time the level first fell to or below BottomLevelValue, and is null while
        /// no drop is being timed.
        /// </summary>
        DateTime? StartDetectTime = null;

        Queue<double> ringDataOfLeftChan = new Queue<double>();
        Queue<double> ringDataOfRightChan = new Queue<double>();

        double sumOfLeftChan = 0;
        double sumOfRightChan = 0;

        //ACC filters for detector
        BiquadFilter filterHfL = new BiquadFilter();
        /// <summary>
        /// In each channel an LPS filter at HighFreq feeds an HPS filter at LowFreq.
        /// </summary>
        BiquadFilter filterLfL = new BiquadFilter();
        BiquadFilter filterHfR = new BiquadFilter();
        BiquadFilter filterLfR = new BiquadFilter();

        /// <summary>
        /// This is the averaging window length in milliseconds at HardTmpFreq; the default of 100
        /// gives 4800 samples.
        /// </summary>
        int middleAmpWeight = 100;
        public int lowFreq = 400;
        public int highFreq = 4000;
        /// <summary>
        /// This sample rate is used for both the filter frequencies and the window length, and is
        /// not read from the stream's format.
        /// </summary>
        double HardTmpFreq = 48000;
  
        DateTime LastSendingIndecatorValueTime = DateTime.Now;
       
       

        public DeviceDetector()
        {
            id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The ResDeviceId argument is stored in the field of the same name.
        /// </summary>
        public DeviceDetector(string name, string detectorId, string ResDeviceId, DetectorType type)
        {
            this.id = Guid.NewGuid().ToString();
            this.name = name;
            this.DetectorId = detectorId;
            this.ResDeviceId = ResDeviceId;
            this.DetectorType = type;
        }

        #region ManCamControls Member

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #endregion

        public string DetectorTypeName 
        { 
            get 
            { 
                // Every type other than Microphone gets the player string.
                if (DetectorType == DetectorType.Microphone)
                {
                    return Properties.Resources.Str_Microphone;
                }
                return Properties.Resources.Str_Player; 
            } 
        }

        public int MiddleAmpWeight
        {
            get { return middleAmpWeight; }
            set { middleAmpWeight = value; }
        }

        public int HighFreq
        {
            get { return highFreq; }
            set { highFreq = value; }
        }

        public int LowFreq
        {
            get { return lowFreq; }
            set { lowFreq = value; }
        }
        

        public void StartCheck(IDmManager man, IDmDeviceInfo deviceInfo)
        {
            // If the device cannot be created, the error is logged and PhysDevice stays null, so
            // StopCheck does nothing.
            PhysDevice = man.CreateMediaDevice(deviceInfo);
            if (PhysDevice == null)
            {
                Sys.DebugLog.DoDbgLog("DeviceDetectorObject", "MSG", string.Format("Can`t create MediaDevice. Detector name:{0}", Name), Sys.EVT_LOG_TYPE.LOG_ERROR);
                return;
            }

            // Sums, windows and filter delays are cleared so a new check does not inherit the
            // previous run's state.
            sumOfLeftChan = 0;
            sumOfRightChan = 0;
            ringDataOfLeftChan.Clear();
            ringDataOfRightChan.Clear();

            filterHfL.Reset();
            filterLfL.Reset();
            filterHfR.Reset();
            filterLfR.Reset();

            // With the defaults the frequencies are 400/48000 ≈ 0.0083 and 4000/48000 ≈ 0.083, and
            // with shgain 0.01 the response outside this band sinks toward 0.01, about -40 dB.
            filterHfL.SetFilter(FilterType.HPS, LowFreq / HardTmpFreq, 1, 1, .01);
            filterLfL.SetFilter(FilterType.LPS, HighFreq / HardTmpFreq, 1, 1, .01);
            filterHfR.SetFilter(FilterType.HPS, LowFreq / HardTmpFreq, 1, 1, .01);
            filterLfR.SetFilter(FilterType.LPS, HighFreq / HardTmpFreq, 1, 1, .01);

            // The processor is attached only after the filters are ready, and then the device is
            // started.
            PhysDevice.AddProcessor(this);
            PhysDevice.Start();
        }

        public void StopCheck()
        {
            if (PhysDevice == null)
            {
                return;
            }
            // The device is stopped, detached from this object and disposed. PhysDevice is then
            // nulled so a repeated call returns at once.
            PhysDevice.Stop();
            PhysDevice.DelProcessor(this);
            PhysDevice.Dispose();
            PhysDevice = null;
        }


        public void Start()
        {
        }
        
        //IDmSampleProcessor
        public void SetMediaSample(IDmSample ms)
        {
            // Each audio buffer overwrites stateChanged, so only the last audio buffer in a sample
            // decides whether the event fires.
            bool stateChanged = false;

            foreach (IDmBuffer buffer in ms.Buffers)
            {
                if (buffer.StreamInfo.Format.Type == EDmType.AT_AUDIO)
                {
                    IntPtr ptr = buffer.GetRawData();
                    stateChanged = IsStateChanged(ptr, buffer.DataSize, (IDmAudioFormat)buffer.StreamInfo.Format);
                }
            }

            if (this.OnChangeDeviceDetectorStatus != null)
            {
                if (stateChanged)
                    this.OnChangeDeviceDetectorStatus(this);
            }
        }
        //IDmSampleProcessor
        public void Stop()
        {
            
        }
       
        unsafe bool IsStateChanged(IntPtr rawData, int size, IDmAudioFormat audioFormat)
        {
            short* ptr = (short*)rawData.ToPointer();
            // This is the right sample's offset within a frame: 1 for stereo and 0 otherwise, so
            // mono input uses the same sample for both channels.
            int doublingCh = audioFormat.Channels == 2 ? 1: 0;

            double maxSampleVal = 0;
            // size is in bytes, so there are size / 2 shorts, walked one frame at a time; for
            // example, 1920 bytes of stereo give 480 frames.
            for (int i = 0; i < size / 2; i += audioFormat.Channels)
            {
                short sampleLeft = (ptr + i)[0];
                short sampleRight = (ptr + i)[doublingCh];

                double fltSampleLeft = (sampleLeft / 32768.00);
                double fltSampleRight = (sampleRight / 32768.00);

                // The LPS output feeds the HPS filter, and each channel has its own pair so their
                // delays never mix.
                double fltAccSampleLeft = filterHfL.NextSample(filterLfL.NextSample(fltSampleLeft));
                double fltAccSampleRight = filterHfR.NextSample(filterLfR.NextSample(fltSampleRight));

                // The values are rectified so the moving average tracks amplitude instead of
                // cancelling toward zero.
                if (fltAccSampleLeft < 0)
                {
                    fltAccSampleLeft = -fltAccSampleLeft;
                }

                if (fltAccSampleRight < 0)
                {
                    fltAccSampleRight = -fltAccSampleRight;
                }

                fltAccSampleLeft = Middle(fltAccSampleLeft, ringDataOfLeftChan, ref sumOfLeftChan);
                fltAccSampleRight = Middle(fltAccSampleRight, ringDataOfRightChan, ref sumOfRightChan);

                // The peak is the largest smoothed value among the enabled channels; with both
                // channels off it stays 0.
                if (UsingLeftChannel && maxSampleVal < fltAccSampleLeft)
                {
                    maxSampleVal = fltAccSampleLeft;
                }

                if (UsingRightChannel && maxSampleVal < fltAccSampleRight)
                {
                    maxSampleVal = fltAccSampleRight;
                }             
            }

            // The level is truncated to whole dB: 0.316 gives -10 and 0.1 gives -20, while a zero
            // peak reports -96.
            int curVolumeValue = maxSampleVal != 0 ? (int)(20.0 * Math.Log10(maxSampleVal)) : -96;
            if (OnUpdateIndicatorLevel != null)
            {
                // The indicator fires at most every 0.1 s, and levels from the buffers in between
                // are not sent.
                if ((DateTime.Now - LastSendingIndecatorValueTime).TotalSeconds >= 0.1)
                {
                    OnUpdateIndicatorLevel(this, curVolumeValue);
                    LastSendingIndecatorValueTime = DateTime.Now;
                }
            }

            // Rising is immediate: the first buffer at or above TopLevelValue sets the signal and
            // clears any pending drop timer.
            if (curVolumeValue >= TopLevelValue && !SignalExists)
            {
                StartDetectTime = null;
                SignalExists = true;
                return true;
            }

            // Falling needs two buffers. One at or below BottomLevelValue starts the timer, and a
            // later one still that low after BottomLevelResponsePeriod turns the signal off.
            if (curVolumeValue <= BottomLevelValue && SignalExists && StartDetectTime != null)
            {
                if ((DateTime.Now - StartDetectTime.Value).TotalMilliseconds >= BottomLevelResponsePeriod)
                {
                    StartDetectTime = null;
                    SignalExists = false;
                    return true;
                }
            }

            if (curVolumeValue <= BottomLevelValue && StartDetectTime == null)
            {
                StartDetectTime = DateTime.Now;
            }

            // Any level above BottomLevelValue cancels a pending drop, so short dips do not end
            // the signal.
            if (curVolumeValue > BottomLevelValue && StartDetectTime != null)
            {
                StartDetectTime = null;
            }
            return false;
        }

        private double Middle(double val, Queue<double> ringData, ref double sum)
        {
    
            // Window length in samples with the defaults: 48000 / 25 * (25 * 100 / 1000) = 1920 *
            // 2.5 = 4800.
            int count = (int)((HardTmpFreq / 25.0) * (25.0 * MiddleAmpWeight / 1000));
            if (val < 0)
            {
                val = -val;
            }
         
            // The running sum is updated instead of re-added; once the queue reaches count, the
            // oldest value is subtracted and dropped.
            sum += val;
            ringData.Enqueue(val);

            if (ringData.Count >= count)
            {
                sum -= ringData.Dequeue();
            }
         
            // The divisor is always count, so the result rises from zero until the window fills.
            return sum / count;
        }

        public static bool operator ==(DeviceDetector item1, DeviceDetector item2)
        {
            // The same reference, or both null, gives true; a single null gives false; otherwise
            // the result compares Id.
            if (Object.ReferenceEquals(item1, item2))
                return true;

            if ((object)item1 == null || (object)item2 == null)
                return false;

            return item1.Id == item2.Id;
        }

        public static bool operator !=(DeviceDetector item1, DeviceDetector item2)
        {
            return !(item1 == item2);
        }

        public override bool Equals(Object obj)
        {
            // Because obj is typed object, this is a plain reference check; the cast below calls
            // the Id-based operator.
            if (this == obj)
                return true;
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;
            return this == (DeviceDetector)obj;
        }

        public override int GetHashCode()
        {
            // The hash comes from the same id that equality uses.
            return id.GetHashCode();
        }

        #region GPI
        public bool GpiState
        {
            get { return gpiState; }
            set 
            { 
                // The event fires only on a real change, and only when GpiBit is set.
                if(gpiState != value)
                {
                    gpiState = value;
                    if (OnChangeDeviceDetectorStatus != null && GpiBit != null)
                    {
                        OnChangeDeviceDetectorStatus(this);
                    }
                }
                else
                {
                    gpiState = value;
                }
            }
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
