/*
 * Metadata of one plan interval: the source switched onto a line and whether it is a reserve. The
 * axis type given to the constructor decides which fields are in use. "input" axes use SourceId,
 * which starts empty; "reserve" axes use Reserve; a null value marks a field as unused.
 * LoadFromXML and SaveToXML touch only the attributes of fields in use.
 */
using System;
using System.Drawing;
using System.Xml;

using Solrovan.Base;
using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	public class SwitchInterval : ISourceInfo, ICloneable
	{
		public string SourceId = null;
		public string SourceUserName = null;

		/// <summary>
		/// Null unless the interval belongs to a "reserve" axis.
		/// </summary>
		public bool? Reserve = null;

		AxisInfo Axis = null;
		SwitchLine parentLine = null;

		public ILineObject ParentLine
		{
			get { return parentLine; }
			set { parentLine = (SwitchLine)value; }
		}

		public string UID
		{
			get
			{
				if (!string.IsNullOrEmpty(SourceId))
				{
					return SourceId;
				}

				return SourceUserName;
			}
		}

		public string UserName
		{
			get
			{
				if ( !string.IsNullOrEmpty(SourceUserName))
				{
					return SourceUserName;
				}

				return SourceId;
			}

			set
			{
				SourceUserName = value;
			}
		}
		
		private Color _BackgroundColor = Color.White;
		public Color BackgroundColor
		{
			get { return _BackgroundColor; }
			set { _BackgroundColor = value; }
		}

		public AxisInfo ParentAxis
		{
			get
			{
				return Axis;
			}
		}
		
		public SwitchInterval(SwitchLine line, AxisInfo axis)
		{
			Axis = axis;
			ParentLine = line;

			bool src = axis.Type == "input";
			bool res = axis.Type == "reserve";

			if (src)
			{
				SourceId = string.Empty;
			}
			else
			{
				SourceId = null;
			}

			Reserve = null;
			if (res)
			{
				Reserve = true;
			}
		}

		public void LoadFromXML(XmlElement src)
		{
			// Only input-axis intervals read "source", and a missing or empty value throws.
			if (SourceId != null)
			{
				SourceId = src.GetAttribute("source");

				if (string.IsNullOrEmpty(SourceId))
				{
					throw new DigiException("Can't load interval. Empty source id.");
				}
			}

			if (Reserve != null)
			{
				string reserve = src.GetAttribute("reserve");
				// "1", or "true" in any letter case, counts as true; any other value, including a
				// missing attribute, is false.
				Reserve = (reserve == "1" || string.Compare(reserve, "True", true) == 0);
			}
		}

		public void SaveToXML(XmlElement dst)
		{
			if (SourceId != null)
			{
				dst.SetAttribute("source", SourceId);
			}

			if (Reserve != null)
			{
				dst.SetAttribute("reserve", Reserve.Value ? "1" : "0");
			}
		}


		#region IMetaData

		public virtual object GetPropertyValue(string property_name)
		{
			// The name is matched case-insensitively, and "reserve" is the only property known.
			if (property_name.ToLower() == "reserve")
			{
				return Reserve;
			}

			return null;
		}

		#endregion

		public override bool Equals(object obj)
		{
			if (obj == null || !(obj is SwitchInterval))
			{
				return false;
			}

			SwitchInterval si = (SwitchInterval)obj;

			// When this interval has a user name, the other's name falls back to its id. So id "a"
			// with name "a" equals id "a" with no name.
			if (!string.IsNullOrEmpty(SourceUserName))
			{
				return SourceId == si.SourceId
					&& SourceUserName == (string.IsNullOrEmpty(si.SourceUserName) ? si.SourceId : si.SourceUserName)
					&& Reserve == si.Reserve;
			}
				
			return SourceId == si.SourceId && SourceUserName == si.SourceUserName && Reserve == si.Reserve;
		}

		public override string ToString()
		{
			return UserName;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public object Clone()
		{
			// The clone is built for the same line and axis, and the initializer then overwrites
			// the constructor's defaults with this instance's values.
			return new SwitchInterval((SwitchLine)ParentLine, ParentAxis) { SourceId = SourceId, SourceUserName = SourceUserName, Reserve = Reserve, BackgroundColor = BackgroundColor };
		}
	}
}
