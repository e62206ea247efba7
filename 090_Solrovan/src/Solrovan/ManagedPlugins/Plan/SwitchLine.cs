/*
 * One output-channel row of a switching plan, identified by its channel id. It creates interval
 * metadata either fresh for one of its axis types or by cloning an existing interval and rebinding
 * the copy to this line.
 */
using System;
using System.Xml;

using Solrovan.Base;
using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	public class SwitchLine : ILineObject
	{
		#region Data

		public string OutputChannelId = null;
		public string OutputUserName = null;
		SwitchPlanInfo PlanInfo = null;

		#endregion

		#region ILineObject

		LineTypeInfo LineInfo = null;

		public string UID
		{
			get { return OutputChannelId; }
		}

		public string UserName
		{
			get 
			{
				if (!string.IsNullOrEmpty(OutputUserName))
				{
					return OutputUserName;
				}

				return OutputChannelId;
			}

			set
			{
				OutputUserName = value;
			}
		}

		public LineTypeInfo TypeInfo
		{
			get { return LineInfo; }
		}

		#endregion

		#region ILineData

		public void LoadFromXML(XmlElement src)
		{
			// Only the id is read from XML; a user name is never loaded or saved here.
			OutputChannelId = src.GetAttribute("id");
		}

		public void SaveToXML(XmlElement dst)
		{
			if ( OutputChannelId == null )
			{
				throw new DigiException("Null OutputChannelId");
			}

			dst.SetAttribute("id", OutputChannelId);
		}

		#endregion

		#region JobModel

		public SwitchLine(SwitchPlanInfo pi, LineTypeInfo info)
		{
			PlanInfo = pi;
			LineInfo = info;
		}

		#endregion


		#region ILineObject

		/// <summary>
		/// Get property value
		/// </summary>
		/// <param name="property_name">Name of the property</param>
		/// <returns>Value of the property</returns>
		public object GetPropertyValue(string property_name)
		{
			return null;
		}

		/// <summary>
		/// Returns an interval for the first axis whose Type matches. Returns null when no axis
		/// matches or the lookup throws.
		/// </summary>
		public IMetaData CreateInterval(string axistype)
		{
			try
			{
				var axis_info = LineInfo.AxisInfo;
				foreach (AxisInfo ai in axis_info)
				{
					if (ai.Type == axistype)
					{
						return new SwitchInterval(this, ai);
					}
				}
			}
			catch (Exception)
			{
				return null;
			}

			return null;
		}
		
		public IMetaData CreateInterval(IMetaData source)
		{
			if (source == null)
			{
				return null;
			}

			// The source must be a SwitchInterval; the copy is moved onto this line.
			SwitchInterval si = (SwitchInterval)((SwitchInterval)source).Clone();
			si.ParentLine = this;
			return si;
		}
		
		public object Clone()
		{
			// UserName falls back to the id, so a clone without a user name gets the channel id as
			// its OutputUserName.
			return new SwitchLine(PlanInfo, LineInfo) { OutputChannelId = UID, OutputUserName = UserName };
		}

		#endregion
	}
}
