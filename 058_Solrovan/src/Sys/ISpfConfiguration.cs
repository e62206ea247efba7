/*
 * Declares reading shared settings and looking up schedule information by id.
 */
namespace Solrovan.Sys
{
	public interface ISpfConfiguration
	{
		Solrovan.IValueContainer GetSharedSettings();
		Solrovan.AirSchedule.IScheduleInfo GetScheduleInfoById(uint id);
	}
}
