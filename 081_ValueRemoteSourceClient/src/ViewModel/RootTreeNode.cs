/*
 * Top node of the client tree: of type Root, with no option, value or parent, and starting in the
 * NotChanged state.
 */
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	public class RootTreeNode : PropertyTreeNode
	{
		internal RootTreeNode() :base("Root", NodeTypeEnum.Root, null, null, null)
		{
			State = NodeState.NotChanged;
		}
	}

}
