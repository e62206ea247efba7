using System;
using System.Runtime.Serialization;

namespace MatrixTypes
{
    /// <summary>
    /// Numeric values are part of the exchange format and must stay fixed.
    /// </summary>
    public enum MixAction
    {
	    RepConn = 0,	// Replace existing one connection with a new one.
	    SetConn = 1,	// Create the mix connection 
	    AddConn = 2,	// Add a new mix connection
	    DelConn = 3,	// Delete one existing mix connection
	    ChgGain = 4,	// Change mix gain
	    Connect = SetConn,	// 019's spelling: route the input to the output
	    SmartBreak = DelConn,	// 019's spelling: break the output's route (no input given)
    }

    [DataContract(IsReference=true)]
    [KnownType(typeof(MatrixPin))]
    [KnownType(typeof(MixAction))]
    public class MatrixMixArgs : ICloneable
	{
		#region Fields
		[DataMember]
		MixAction  action = MixAction.SetConn;

		[DataMember]
		double currentGainLevel = 0;

		[DataMember]
		MatrixPin inputPin = new MatrixPin();

		[DataMember]
		MatrixPin outputPin = new MatrixPin();


		#endregion


		#region Ctor/Dtor

		public MatrixMixArgs()
		{
		}

		#endregion

		#region  Properties

		public string InputPinId
		{
			set{ inputPin.Id = value; }
			get{ return inputPin.Id; }
		}

		public string OutputPinId
		{
			set{ outputPin.Id = value; }
			get{ return outputPin.Id; }
		}

		public MatrixPin InputPin
		{
			set{ inputPin = value; }
			get{ return inputPin; }
		}

		public MatrixPin OutputPin
		{
			set{ outputPin = value; }
			get{ return outputPin; }
		}

		public MixAction Action
		{
			set{ action = value; }
			get{ return action; }
		}

		public double CurrentGainLevel
		{
			set{ currentGainLevel = value; }
			get{ return currentGainLevel; }

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Compares only the side chosen by type; Undefined always gives false.
		/// </summary>
		public bool ContainsPin( string pinId, InputType type)
		{
			switch( type )
			{
				case InputType.Input:
					if( null != inputPin )
						return ( InputPin.Id == pinId );
					break;
				case InputType.Output:
					if( null != outputPin )
						return ( outputPin.Id == pinId );
					break;
			}
			return false;
		}

		#endregion

        /// <summary>
        /// A shallow copy in which both pin instances are shared with the source.
        /// </summary>
        public object Clone()
        {
            return new MatrixMixArgs
            {
                InputPin = inputPin,
                OutputPin = outputPin,
                Action = action,
                CurrentGainLevel = currentGainLevel,
            };
        }
	}
}
