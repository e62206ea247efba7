/*
 * Holds one user-defined event (name, type, sender, receiver and an XML parameter string), tracks
 * whether it is complete, round-trips it to XML for settings and fires it through EventManager.
 * Each setter checks the event again: the four text properties update ValuesIsChecked, and
 * Parameters is parsed into the held IEvent, which sets ParametersIsChecked. SendEvent checks both
 * again, copies the routing fields onto that IEvent and fires a clone.
 */
using System;
using System.Xml.Linq;
using Solrovan.Events;

namespace Solrovan.ServicePlugins.NotifySender
{
	class NsEvent
	{
		public string Id;

		#region properties

		private string _Name;
		public string Name
		{
			get { return _Name; }
			set { _Name = value; CheckValues(); }
		}
		private string _Type;
		public string Type
		{
			get { return _Type; }
			set { _Type = value; CheckValues(); }
		}
		private string _Sender;
		public string Sender
		{
			get { return _Sender; }
			set { _Sender = value; CheckValues(); }
		}
		private string _Receiver;
		public string Receiver
		{
			get { return _Receiver; }
			set { _Receiver = value; CheckValues(); }
		}
		private string _Parameters;
		public string Parameters
		{
			get { return _Parameters; }
			set { _Parameters = value; CheckParameters(); }
		}
		public bool ParametersIsChecked { get; private set; }
		public bool IsChecked { get { return ValuesIsChecked && ParametersIsChecked; } }
		private bool ValuesIsChecked;

		public string InfoStr
		{
			get
			{
				return string.Format("Type: \"{0}\" Sender: \"{1}\" Receiver: \"{2}\"", Type ?? "", Sender ?? "", Receiver ?? "");
			}
		}
		#endregion

		private IEvent Event;

		public NsEvent()
		{
			Id = NsCommon.ShortId();
			Event = EventManager.CreateDigiEvent();
			ParametersIsChecked = false;
		}

		/// <summary>
		/// Assigns backing fields directly, so the setters' checks do not run for each field.
		/// ParametersIsChecked is read as stored instead of parsing Parameters again, and a missing
		/// child element or a flag other than True/False throws.
		/// </summary>
		public NsEvent(XElement el)
		{
			Event = EventManager.CreateDigiEvent();
			Id = el.Element("Id").Value;
			_Name = el.Element("Name").Value;
			_Type = el.Element("Type").Value;
			_Sender = el.Element("Sender").Value;
			_Receiver = el.Element("Receiver").Value;
			_Parameters = el.Element("Parameters").Value;
			ParametersIsChecked = bool.Parse(el.Element("ParametersIsChecked").Value);
			CheckValues();
		}

		public XElement GetXml()
		{
			return new XElement("Event",
				new XElement("Id", Id),
				new XElement("Name", Name),
				new XElement("Type", Type),
				new XElement("Sender", Sender),
				new XElement("Receiver", Receiver),
				new XElement("Parameters", Parameters),
				new XElement("ParametersIsChecked", ParametersIsChecked.ToString())
			);
		}

		private bool CheckValues()
		{
			ValuesIsChecked = !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Type) && !string.IsNullOrEmpty(Sender) && !string.IsNullOrEmpty(Receiver);
			return ValuesIsChecked;
		}

		public void SendEvent()
		{
			if (!CheckValues() || !CheckParameters())
				throw new Exception("The parameter is incorrect.");

			Event.Type = Type;
			Event.Sender = Sender;
			Event.Receiver = Receiver;

			// A clone is fired so the held Event can be reused and changed for later sends.
			EventManager.FireEvent((IEvent)Event.Clone());
		}

		/// <summary>
		/// Check the parameter is combatible with the event routing type
		/// </summary>
		public bool CheckParameters()
		{
			// Parameters is loaded into the same IEvent that SendEvent later fills and clones, so
			// a successful check also prepares the payload.
			ParametersIsChecked = Event.LoadFromXmlStr(Parameters);

			return ParametersIsChecked;
		}
	}
}
