using System;
using System.Runtime.Serialization;
using Solrovan;

namespace MatrixTypes
{
    /// <summary>
    /// Each on and off pair is given as two bits, and allValidActionBits covers bits 0 to 12.
    /// </summary>
    [Flags]
    public enum StateActionBits
	{
		actNone	= 0x00000000,	// No action

		actGainLev = 0x00000001,	// Action for GainLevel
		actMetrOff = 0x00000002,	// Set metering to OFF
		actMetrOn  = 0x00000004,	// Set metering to ON

		actDetThre  = 0x00000008,	// Action for DET parameter
		actDetOnTm  = 0x00000010,	// Action for DET paramete
		actDetOffTm = 0x00000020,	// Action for DET paramete

		actMuteOff = 0x00000040,	// Action for Mute off
		actMuteOn  = 0x00000080,	// Action for Mute on

		actClpThre  = 0x00000100,	// Action for CLP parameter
		actClpOnTm  = 0x00000200,	// Action for CLP paramete
		actClpOffTm = 0x00000400,	// Action for CLP paramete

		actProtectOn  = 0x00000800,	// Action for Protect on
		actProtectOff = 0x00001000,	// Action for Protect off

		allValidActionBits = 0x00001FFF,

		// 019's spellings: it sends ...ProtectedPin to lift a pin's protection and ...ProtectedAll to set it.
		SetStatePinProtectedPin = actProtectOff,
		SetStatePinProtectedAll = actProtectOn,

		/// <summary>
		/// Falls outside allValidActionBits.
		/// </summary>
		actSpecDel = 0x00008000
	}

    [DataContract(IsReference=true)]
    [KnownType(typeof(MatrixPin))]
    public class MatrixStateArgs: ICloneable
	{
		#region Fields

		[DataMember]
		private StateActionBits actionBits = 0;

		[DataMember]
		private double gainLevel = 0;

		[DataMember]
		private double audioThreshold = 0;

		[DataMember]
		private double audioOffTime = 0;

		[DataMember]
		private double clipThreshold = 0;

		[DataMember]
		private double clipOffTime =  0;

		[DataMember]
		private MatrixPin pin = new MatrixPin();


		#endregion

		#region Ctor/Dtor

		public MatrixStateArgs()
		{
		}

        /// <summary>
        /// ActionBits is not copied, so a clone carries actNone.
        /// </summary>
        public MatrixStateArgs(MatrixStateArgs args)
        {
            // Throws if the source MatrixPin is null.
            pin = (MatrixPin)args.MatrixPin.Clone();
            gainLevel = args.GainLevel;
            audioThreshold = args.AudioThreshold;
            audioOffTime = args.AudioOffTime;
            clipThreshold = args.ClipThreshold;
            clipOffTime = args.ClipOffTime;
        }
		#endregion

		#region  Properties

		public MatrixPin MatrixPin
		{
			set { pin = value; }
			get { return pin; }
		}
	
		public double GainLevel
		{
			set{ gainLevel = value; }
			get{ return gainLevel; }
		}
	
	    public StateActionBits ActionBits
		{
		    set{ actionBits = value; }
		    get{ return actionBits; }
		}
	
		public double AudioThreshold
		{
			set{ audioThreshold = value; }
			get{ return audioThreshold; }
		}
	
		public double AudioOffTime
		{
		    set{ audioOffTime = value; }
		    get{ return audioOffTime; }
		}
	
		public double ClipThreshold
		{
			set{ clipThreshold = value; }
			get{ return clipThreshold; }
		}
	
		public double ClipOffTime
		{
			set{ clipOffTime = value; }
			get{ return clipOffTime; }
		}
		#endregion

        public object Clone()
        {
            return new MatrixStateArgs(this);
        }
	}
}
