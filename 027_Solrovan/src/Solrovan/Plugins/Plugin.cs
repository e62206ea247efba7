using System;
using System.Collections.Generic;


namespace Solrovan.Plugins
{
	/// <summary>
	/// A plug-in event handler gets the incoming event and returns an event.
	/// </summary>
	public delegate Events.IEvent OnEventDelegate(Events.IEvent incoming);
	// event that can communicate directly to API if needed.. 

	public interface IKnownTypeSource
	{  // in order to add additional knowntypes to service configuration
		/// <summary>
		/// These types are added to the service's serialiser known types.
		/// </summary>
		IEnumerable<Type> KnownTypes { get; }
	}

}
