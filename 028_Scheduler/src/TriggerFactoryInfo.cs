using Solrovan.Actions;
using NetHelpers.Localized;

namespace Scheduler
{
	// тот же ActionInfo только для Trigger - сделал отдельный класс, чтобы в последствии изменить функциолнальность если нужно
	class TriggerFactoryInfo
	{
		/// <summary>
		/// Wraps a trigger factory for display; every property reads through to the factory.
		/// </summary>
		public TriggerFactoryInfo(ITriggerFactory fact)
		{
			Factory = fact;
		}

		internal string UID
		{
			get
			{
				return Factory.UID;
			}
		}
		[LocalizedDisplayNameAttribute("col_Title", "Scheduler")]
		public string Title
		{
			get
			{

				return Factory.Title;
			}
		}
		[LocalizedDisplayNameAttribute("col_Description", "Scheduler")]
		public string Description
		{
			get
			{
				return Factory.Description;
			}
		}

		internal ITriggerFactory Factory;
	}
}
