/*
 * Models one matrix input or output pin: its id and display name, direction, channel count,
 * capability and state flags, and the lists of mixes feeding it and channels it carries. Load
 * fills a pin from a value container and its "mix" and "chan" sub-containers, leaving each mix
 * holding only an input id; TryPinLink, called by Matrix after all pins load, replaces those with
 * real pins from the matrix list. Equality compares content field by field and item by item, and
 * Clone copies the mix and channel lists item by item. VisibleMatrixPin adds a layout visibility
 * flag that survives cloning.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Solrovan;
using D3API.Common.ValueContainer;

namespace MatrixTypes
{
    /// <summary>
    /// Each member is a separate bit, so a pin can combine capabilities, e.g. 0x0003 for a level
    /// indicator plus volume control.
    /// </summary>
    [Flags]
    public enum PinDefaultCaps
	{
		capsHasLevelIndicator= 0x0001,	    // Has level indicator device
		capsHasVolumeControl = 0x0002,	    // Has volume level control device. normally gain too.
		capsHasMuteSwitch    = 0x0004,	    // Has hardware mute device
		capsHasAudioDetector = 0x0008,	    // Has audio presence detector
		capsSingleConnOnly	 = 0x0010,	    // This input or output may only have single connection (mix to or from)
		capsHasMixerVolControl=0x0020,      // output The audio xpoint has a software volume control
		capsNoConnDiscControl= 0x0040,      // This route may not be connected or disconnected.
		capsUsedAsCuePin	 = 0x0080,      // This input is used for mixing for a cue
		capsHasClipDetector	 = 0x0100,      // This input has clip detector
		CantReceive = capsNoConnDiscControl,    // 019's spelling: the output takes no route changes
		Marked = capsUsedAsCuePin,              // 019's spelling: the pin is the PFL (cue) pin
	};

	public interface ICustomItem
	{
		string Id
		{
			get;
			set;
		}

		string UserName
		{
			get;
			set;
		}
	}

    /// <summary>
    /// Load casts the stored integer directly: 0 is Input, 1 Output, 2 Undefined.
    /// </summary>
    public enum InputType
    {
        Input,
        Output,
        Undefined,
        // 019's spellings
        DstPin = Output,
        Linear = Output,
        Feedback = Input,
    }

    /// <summary>
    /// IsReference lets a pin referenced both from the matrix list and from a mix's InputPin
    /// serialize once and come back as one object.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(InputType))]
    [KnownType(typeof(PinDefaultCaps))]
    [KnownType(typeof(MatrixPinState))]
    [KnownType(typeof(AudioPinOpState))]
    [KnownType(typeof(MatrixMix))]
    [KnownType(typeof(MatrixChan))]
    [KnownType(typeof(VisibleMatrixPin))]
    public class MatrixPin : ICustomItem, IDefaultItemLoadEvent, ICloneable
	{
		#region Fields
		[DataMember]
		int numChannels;

		[DataMember]
		PinDefaultCaps defCapsFlags;	// Define device capabilities

		[DataMember]
		MatrixPinState stateFlags;

		[DataMember]
		AudioPinOpState operationState;


		[DataMember]
		string id = string.Empty;

		[DataMember]
		string userName = string.Empty;

		[DataMember]
		InputType type = InputType.Undefined;

		/// <summary>
		/// Mixes feeding this pin; only the first entry drives MatrixMix, MatrixMixId and
		/// IsMatrixMixNormal.
		/// </summary>
		[DataMember]
		List<MatrixMix> matrixMixItems = new List<MatrixMix>();

		[DataMember]
		List<MatrixChan> matrixChanItems = new List<MatrixChan>();

		#endregion

		#region Ctor/Dtor
		public MatrixPin()
		{

		}

        /// <summary>
        /// Copies through the properties, so the UserName fallback applies: a source with Id "A"
        /// and no name gives a copy whose stored name is "A".
        /// </summary>
        public MatrixPin( MatrixPin pin )
        {
            this.Id = pin.Id;
            this.UserName = pin.UserName;
            this.InputType = pin.InputType;
            this.NumChannels = pin.NumChannels;
            this.DefCapsFlags = pin.DefCapsFlags;
            this.StateFlags = pin.StateFlags;
            this.OperationState = pin.OperationState;

            // Each mix and channel is cloned, so the copy's lists can change independently, though
            // cloned mixes still share their input pins.
            foreach( MatrixMix mixItem in pin.MatrixMixItems )
                this.MatrixMixItems.Add( (MatrixMix)mixItem.Clone() );

            foreach( MatrixChan chanItem in pin.MatrixChanItems )
                this.MatrixChanItems.Add( (MatrixChan)chanItem.Clone() );
        }

		#endregion

		#region Properties

		public string Id
		{
			set{ id = value; }
			get{ return id; }
		}
	
		public string UserName
		{
			set{ userName = value; }
			// Falls back to the id when no name is set, so a null or empty name displays the id.
			get
			{
				if( !string.IsNullOrEmpty( userName ) ) return userName; 
				return id;
			}
		}

        public InputType InputType
        {
            set { type = value; }
            get { return type; }
        }

		public	int NumChannels
		{
			get{ return numChannels; }
			set{ numChannels = value; }
		}

		public PinDefaultCaps DefCapsFlags
		{
			get{ return defCapsFlags;}
			set{ defCapsFlags = value; }
		}

		public MatrixPinState StateFlags
		{
			get{ return stateFlags; }
			set{ stateFlags = value; }
		}

		public AudioPinOpState OperationState
		{
			get{ return operationState;}
			set{ operationState = value; }
		}

		public List<MatrixMix> MatrixMixItems
		{
			get{ return matrixMixItems; }
			set{ matrixMixItems = value; }
		}

		public List<MatrixChan> MatrixChanItems
		{
			get{ return matrixChanItems; }
			set{ matrixChanItems = value; }
		}

		public string MatrixMix
		{
			get
			{
				// Reports the first mix's input display name; with no mixes it returns empty.
				if( matrixMixItems.Count > 0 )
				    return ( null!=matrixMixItems[0].InputPin ) ? matrixMixItems[0].InputPin.UserName : matrixMixItems[0].InputPinId;
				return string.Empty;
			}
		}

		public string MatrixMixId
		{
			get
			{
				if( matrixMixItems.Count > 0 )
				    return ( null!=matrixMixItems[0].InputPin ) ? matrixMixItems[0].InputPin.Id : matrixMixItems[0].InputPinId;
				return string.Empty;
			}
		}

		public bool IsMatrixMixNormal
		{
			get
			{
				//If there is no mix items return true
				if( matrixMixItems.Count == 0 )
    				return true;
				// Non-null only when TryPinLink found a pin whose Id matches the first mix's input
				// id; Find yields null when none matches.
				return ( null!=matrixMixItems[0].InputPin );
			}
		}

		public bool SignalState
		{
			// These flag properties each test one bit of StateFlags with a mask, so other bits set
			// alongside do not affect the result.
			get{ return ( ( StateFlags & MatrixPinState.SignalPresent ) == MatrixPinState.SignalPresent ); }
		}

        public bool PinProtected
        {
            get { return ((StateFlags & MatrixPinState.PinProtected) == MatrixPinState.PinProtected); }
        }

        /// <summary>
        /// Get PinDisabled state
        /// </summary>
        public bool PinDisabled
        {
            get { return ((StateFlags & MatrixPinState.FlagPinDisabled) == MatrixPinState.FlagPinDisabled); }
        }

        public void TryPinLink(List<MatrixPin> pins)
        {
            // Find returns the first pin with a matching Id under ordinal comparison, so with
            // duplicate ids the earlier pin wins.
            foreach (MatrixMix mixItem in matrixMixItems)
                mixItem.InputPin = pins.Find(pinItem =>
                {
                    return (mixItem.InputPinId == pinItem.Id);
                });
        }

		#endregion

		#region Public Methods

		/// <summary>
		/// Content equality reads the UserName getter, so a pin with no name and Id "A" equals one
		/// named "A" with the same Id and other fields.
		/// </summary>
		public static bool operator == (MatrixPin obj1, MatrixPin obj2)
		{
			if ((null!=(object)obj1)&&(null!=(object)obj2))
				return CompareContent( obj1, obj2 );

			if ((null==(object)obj1)&&(null==(object)obj2))
				return true;

			return false;
		}


		public static bool operator != (MatrixPin obj1, MatrixPin obj2)
		{
			return !(obj1 == obj2);
		}


		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			// Requires the exact same runtime type, so a VisibleMatrixPin never equals a plain
			// MatrixPin here, while == compares content and ignores Visible.
			if ((null == obj) || (this.GetType() != obj.GetType()))
				return false;

        	return this == (MatrixPin)obj;
		}


		public override int GetHashCode() 
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Compare pins content
		/// </summary>
		/// <param name="pin1">First pin object</param>
		/// <param name="pin2">Second pin object</param>
		/// <returns>true if content is the same; false otherwise</returns>
		static private bool CompareContent( MatrixPin pin1, MatrixPin pin2 )
		{
			//Check id
			if( pin1.Id != pin2.Id )
				return false;

			//Check common params
			if( ( pin1.UserName != pin2.UserName ) ||
				( pin1.InputType != pin2.InputType ) ||
				( pin1.NumChannels != pin2.NumChannels )||
				( pin1.DefCapsFlags != pin2.DefCapsFlags ) ||
				( pin1.StateFlags != pin2.StateFlags ) ||
				( pin1.OperationState != pin2.OperationState ) )
				return false;

			//Compare mix items
			if( pin1.MatrixMixItems.Count != pin2.MatrixMixItems.Count )
				return false;

			// Items are compared in order, so the same mixes listed in a different order make the
			// pins unequal.
			for( int index = 0; index < pin1.MatrixMixItems.Count; index++ )
				if( pin1.MatrixMixItems[index] != pin2.MatrixMixItems[index] )
				    return false;

			//Compare chan items
			if( pin1.MatrixChanItems.Count != pin2.MatrixChanItems.Count )
				return false;

			for( int index = 0; index < pin1.MatrixChanItems.Count; index++ )
				if( pin1.MatrixChanItems[index] != pin2.MatrixChanItems[index] )
				    return false;

			return true;
		}

        /// <summary>
        /// Virtual so VisibleMatrixPin can return its own type and keep Visible.
        /// </summary>
        public virtual object Clone()
        {
            return new MatrixPin(this);
        }

		public void Load( IValueContainer container )
		{
			id = Convert.ToString( container.GetValue( "Id" ) );
			userName = Convert.ToString( container.GetValue( "UserName" ) );

            // Integers are cast without range checks; Convert.ToInt32 turns a null value into 0,
            // which reads as Input.
            type = (InputType)Convert.ToInt32(container.GetValue("Type"));
			numChannels = Convert.ToInt32( container.GetValue( "NumChannels" ) );
  			defCapsFlags = (PinDefaultCaps)Convert.ToInt32( container.GetValue( "DefCapsFlags" ) );
			stateFlags = (MatrixPinState)Convert.ToInt32( container.GetValue( "StateFlags" ) );
			operationState = (AudioPinOpState)Convert.ToInt32( container.GetValue( "OperationState" ) );

			//Load mix and channels
			foreach( IValueContainer subContainer in container )
			{
				// Sub-containers named "mix" or "chan" become items, matched case-sensitively;
				// other names are skipped, and new mixes stay unlinked until TryPinLink.
				if( subContainer.ContainerName == "mix" )
				{
					MatrixMix mixItem = new MatrixMix();
					mixItem.Load( subContainer );
					matrixMixItems.Add( mixItem );
				}
				if( subContainer.ContainerName == "chan" )
				{
					MatrixChan chanItem = new MatrixChan();
					chanItem.Load( subContainer );
					matrixChanItems.Add( chanItem );
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Pin built from just an id and name; an empty name displays as the id.
	/// </summary>
	public class FakeMatrixPin : MatrixPin
	{
		public FakeMatrixPin( string id, string name )
		{
			Id = id;
			UserName = name;
		}
	}

	/// <summary>
	/// A pin with the Visible flag that a matrix layout keeps for it.
	/// </summary>
	[DataContract(IsReference=true)]
	public class VisibleMatrixPin : MatrixPin
	{
        /// <summary>
        /// Layout visibility flag; a copy constructed from a plain MatrixPin starts with false.
        /// </summary>
        [DataMember]
		bool pinVisible;

		public VisibleMatrixPin()
		{
		}

		public VisibleMatrixPin( MatrixPin pin ) : base( pin )
		{
		}

		public bool Visible
		{
			get{ return pinVisible; }
			set{ pinVisible = value; }
		}

        public override object Clone()
        {
            // The base-pin constructor does not carry Visible, so the initializer copies it.
            return new VisibleMatrixPin(this){Visible = pinVisible};
        }

	}
}
