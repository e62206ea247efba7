using System;
using System.Collections.Generic;
using System.Linq;

using Solrovan.Events;
using Solrovan.PlanGrid.RetranslationPlanGrid;

namespace Solrovan.ManagedPlugins.Plan
{
	/// <summary>
	/// What the switching plans are made of, from the commutator's configuration (the event
	/// AXIA_COMM_CONFIG_CHANGED): the folder that keeps the plans, one line type "output" (a line
	/// is an output channel) with the axes "input" (the source the output is switched to, one of
	/// the commutator's inputs) and "reserve" (a reserve flag, with no source). The event carries
	/// "PlanStoreFolder" and nodes "output" and "input" with "id" and "name".
	/// </summary>
	public class SwitchPlanInfo : IPlanInformation
	{
		private readonly LineTypeInfo LineType = new LineTypeInfo { Type = "output", UserTypeName = Localization.Getting.EO("Output", "Выход") };
		private readonly Dictionary<string, string> Outputs = new Dictionary<string, string>();

		public string PlanStoreFolder { get; private set; }

		public IDrawInterval DrawInterval { get; } = new DrawInterval();

		public IEditionData EditionData { get; } = new EditionData();

		public static SwitchPlanInfo CreateFromEvent(IEvent evt)
		{
			var pi = new SwitchPlanInfo { PlanStoreFolder = Convert.ToString(evt.GetValue("PlanStoreFolder")) };

			var input_axis = new AxisInfo { Type = "input", UserTypeName = Localization.Getting.EO("Source", "Источник") };
			var reserve_axis = new AxisInfo { Type = "reserve", UserTypeName = Localization.Getting.EO("Reserve", "Резерв") };
			pi.LineType.AxisInfo.Add(input_axis);
			pi.LineType.AxisInfo.Add(reserve_axis);

			foreach (IValueContainer node in evt.OfType<IValueContainer>())
			{
				string id = Convert.ToString(node.GetValue("id"));
				string name = Convert.ToString(node.GetValue("name"));
				if (node.ContainerName == "output")
				{
					pi.Outputs[id] = name;
				}
				else if (node.ContainerName == "input")
				{
					input_axis.Sources.Add(new SwitchInterval(null, input_axis) { SourceId = id, SourceUserName = name });
				}
			}
			return pi;
		}

		public List<AxisInfo> GetAxises()
		{
			return LineType.AxisInfo;
		}

		public IMetaData CreateLineObject(string line_type)
		{
			return line_type == LineType.Type ? new SwitchLine(this, LineType) : null;
		}

		/// <summary>
		/// A line must be an output of the commutator and an interval one of its inputs; they take
		/// the commutator's names for them.
		/// </summary>
		public bool Validate(IMetaData obj, out string message)
		{
			message = null;
			if (obj is SwitchLine line)
			{
				string name;
				if (!Outputs.TryGetValue(line.OutputChannelId, out name))
				{
					message = "Output \"" + line.OutputChannelId + "\" is not in the commutator's configuration";
					return false;
				}
				line.OutputUserName = name;
				return true;
			}
			if (obj is SwitchInterval interval)
			{
				if (interval.SourceId == null)
				{
					return true;
				}
				var source = interval.ParentAxis.Sources.Cast<SwitchInterval>().FirstOrDefault(s => s.SourceId == interval.SourceId);
				if (source == null)
				{
					message = "Source \"" + interval.SourceId + "\" is not in the commutator's configuration";
					return false;
				}
				interval.SourceUserName = source.SourceUserName;
				interval.BackgroundColor = source.BackgroundColor;
				return true;
			}
			return false;
		}
	}
}
