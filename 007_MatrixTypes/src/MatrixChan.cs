/*
 * Holds one channel's gain level for a pin, with value equality on that level. It is filled from a
 * container's CurrentGainLevel value and cloned into a new object by MatrixPin's copy constructor.
 */
using System;
using System.Runtime.Serialization;
using Solrovan;
using D3API.Common.ValueContainer;

namespace MatrixTypes
{
	[DataContract]
	public class MatrixChan : ICloneable
	{

		#region Fields
		[DataMember]
		double currentGainLevel = 0;

		#endregion

		#region Ctor/Dtor
		public MatrixChan()
		{

		}

		#endregion


		#region Properties
		public double CurrentGainLevel
		{
			set{currentGainLevel = value;}
			get{return currentGainLevel;}
		}
		#endregion

		#region Public Methods
		public static bool operator == (MatrixChan obj1, MatrixChan obj2)
		{
			// Casting to object makes these null checks use reference comparison instead of
			// calling this operator again.
			if ((null!=(object)obj1)&&(null!=(object)obj2))
				return (obj1.CurrentGainLevel == obj2.CurrentGainLevel);

			if ((null==(object)obj1)&&(null==(object)obj2))
				return true;

			return false;
		}


		public static bool operator != (MatrixChan obj1, MatrixChan obj2)
		{
			return !(obj1 == obj2);
		}


		public override bool Equals(object obj)
		{
			// obj is typed object, so this is a reference check, not the overloaded operator.
			if (this == obj)
				return true;

			if ((null == obj) || (this.GetType() != obj.GetType()))
				return false;

       	    return this == (MatrixChan)obj;
		}


		public override int GetHashCode() 
		{
			return base.GetHashCode();
		}

		public object Clone()
		{
			MatrixChan copy = new MatrixChan();
			copy.CurrentGainLevel = this.currentGainLevel;
			return copy;
		}

		public void Load( IValueContainer container )
		{
			currentGainLevel = Convert.ToDouble( container.GetValue( "CurrentGainLevel" ) );
		}


		#endregion

	}
}
