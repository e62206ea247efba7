/*
 * Holds one matrix: its status flag, its type and the list of its pins. Load rebuilds that state
 * from a value container, parsing each "pin" sub-container and then calling LinkPins so every mix
 * on a pin points at the pin object its stored input id names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Solrovan;
using D3API.Common.ValueContainer;

namespace MatrixTypes
{
    [DataContract(IsReference=true)]
    [KnownType(typeof(MatrixPin))]
    public class Matrix : IMatrixEntity, IMatrixStatus, ICloneable
	{
		[DataMember]
		bool status = false;

		[DataMember]
		List<MatrixPin> pins = new List<MatrixPin>();

		MatrixTypes type = MatrixTypes.Axia;

		public Matrix()
		{
		}

		public bool Status
		{
			get{return status;} 
			set{status = value;} 
		}
	
		public MatrixTypes Type
		{
			get{return type;} 
			set{type = value;} 
		}

		public List<MatrixPin> Items
		{
			get{return pins;} 
			set{pins = value;}
		}

		public void Load( IValueContainer container )
		{
			//Clear loaded pins list
			Items.Clear();   

			//Load 'status' param
			int iStatus = VCLoader.Load(container, "Status", 0);
			// Any nonzero loaded value, such as 2, counts as true.
			Status = (iStatus != 0);

			//Default matrix type is 'Axia'
			Type = MatrixTypes.Axia;

			//Load Matrix type
			string strType = VCLoader.Load(container, "MatrixType", Constants.Axia);
			// Case-insensitive: "synapse" gives Synapse, and any other text leaves Axia.
			if (string.Equals(strType, Constants.Synapse, StringComparison.OrdinalIgnoreCase))
			    Type = MatrixTypes.Synapse;

			//Load all pins
			foreach ( IValueContainer subContainer in container ) 
				if( subContainer.ContainerName == "pin" )
				{
					MatrixPin pin = new MatrixPin();
					pin.Load( subContainer );
					Items.Add( pin );
				}

			//Restore real mixer items links
			LinkPins();
		}

		/// <summary>
		/// Runs only after all pins are loaded, so a mix can point at a pin that comes later in the
		/// list.
		/// </summary>
		void LinkPins()
		{
			foreach( MatrixPin pin in pins )
				pin.TryPinLink( pins );
		}

		public object Clone()
		{
			Matrix copy = new Matrix();

			copy.Status = status;

			foreach( MatrixPin pinItem in pins )
				copy.Items.Add( (MatrixPin)pinItem.Clone() );

			return copy;
		}
	}
}
