using System;
using Solrovan;

namespace Scheduler
{
	/// <summary>
	/// A task trigger: raises OnHappend when its time (or event) comes, while it is enabled. Its
	/// settings object is read and replaced through TunableSettings.
	/// </summary>
	public interface ITrigger : IUid, ITunable
	{
		bool Enabled { get; set; }

		string Description { get; }

		event Action OnHappend;
	}
}
