/*
 * WCF contract with a one-way push of changed tree nodes and a request-reply call returning the
 * node tree.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace ValueRemoteSource.Client.Model
{
	[ServiceContract]
	public interface IValueRemoteSourceContract
	{
		[OperationContract (IsOneWay =true)]
		void ReceivedChanges(IEnumerable<PropertyTreeNodeContract> changedItems);

		[OperationContract]
		PropertyTreeNodeContract[] GetNodes();
	}
}
