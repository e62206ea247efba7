/*
 * An edit form with a title text and a Close method that can save data.
 */
using System.Windows.Forms;

namespace MediaPlanner
{
	public interface IEditForm
	{
		string	Text { get; set; }
		bool	Close(bool	saveData, bool call_close = true);
	}
}
