/*
 * Describes one mix into a pin: the input pin it comes from and its gain level. Load stores only
 * the input's id in the mix's own pin object; Matrix.LinkPins later swaps in the matrix's pin with
 * that id, so InputPin and InputPinId then read through that shared pin.
 */
using System;
using System.Runtime.Serialization;
using Solrovan;
using D3API.Common.ValueContainer;

namespace MatrixTypes
{
    [DataContract(IsReference=true)]
    [KnownType(typeof(MatrixPin))]
    public class MatrixMix : ICloneable
	{

		#region Fields

		[DataMember]
		private double currentGainLevel = 0;

		[DataMember]
		private MatrixPin inputPin = new MatrixPin();

		#endregion

		#region Ctor/Dtor

		public MatrixMix()
		{
		}

		#endregion

		#region Properties

		public MatrixPin InputPin
		{
			set{ inputPin = value;  }
			get{ return inputPin; }
		}

		/// <summary>
		/// Input pin ID or name
		/// </summary>
		public string InputPinId
		{
			// Writes into the current InputPin object, so after linking this changes the Id of the
			// matrix's pin itself.
			set{ inputPin.Id = value;  }
			get{ return inputPin.Id; }
		}
	
		public double CurrentGainLevel
		{
			set{ currentGainLevel = value;  }
			get{ return currentGainLevel; }
		}

		#endregion

		#region Public Methods

		public static bool operator==( MatrixMix obj1, MatrixMix obj2 ) 
		{
			if( ( null!=(object)obj1 )&&( null!=(object)obj2 ) )
			    return( ( obj1.InputPinId == obj2.InputPinId )&&
				        ( obj1.CurrentGainLevel == obj2.CurrentGainLevel ) );

			if( ( null==(object)obj1 )&&( null==(object)obj2 ) )
				return true;

			return false;
		}

		public static bool operator!=( MatrixMix obj1, MatrixMix obj2 ) 
		{
			return !( obj1 == obj2 );
		}

		public override bool Equals( object obj ) 
		{
			if( this == obj ) 
				return true;

			if( ( null == obj ) || ( this.GetType() != obj.GetType() ) )
				return false;

			return this == (MatrixMix)obj;
		}

		public override int GetHashCode() 
		{
			return base.GetHashCode();
		}

		public object Clone()
		{
			MatrixMix copy = new MatrixMix();
			// The copy keeps a reference to the same input pin rather than cloning it.
			copy.InputPin = this.inputPin;
			copy.CurrentGainLevel = this.currentGainLevel;
			return copy;
		}

		public void Load( IValueContainer container )
		{
			inputPin.Id = Convert.ToString( container.GetValue( "AudioCrossId" ) );
			currentGainLevel = Convert.ToDouble( container.GetValue( "CurrentGainLevel" ) );
		}

		#endregion

	}
}
