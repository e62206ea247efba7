/*
 * Serializable pairing of one CommitedOperations value with a flag for whether that operation is
 * used.
 */
using System;

namespace MediaPlanner.ObjectModel
{
	[Serializable]
	public class CommitedOperation
	{
		/// <summary>
		/// A parameterless constructor lets XML serialization create the object and then set its
		/// properties.
		/// </summary>
		public CommitedOperation() { }

		public CommitedOperation(CommitedOperations operation, bool useOperation)
		{
			this.operation = operation;
			this.useOperation = useOperation;
		}

		private CommitedOperations operation;

		public CommitedOperations CommitedOperations
		{
			get { return operation; }
			set { operation = value; }
		}

		private bool useOperation;

		public bool OperationUsed
		{
			get { return useOperation; }
			set { useOperation = value; }
		}

		public string GetOperationName()
		{
			// Maps each of the four named operations to its localized resource string; any other
			// value gives an empty string.
			switch (operation)
			{
				case MediaPlanner.ObjectModel.CommitedOperations.FirstOperation: return Properties.Resources.Str_FirstCommitedOperations;
				case MediaPlanner.ObjectModel.CommitedOperations.SecondOperation: return Properties.Resources.Str_SecondCommitedOperations;
				case MediaPlanner.ObjectModel.CommitedOperations.ThirdOperation: return Properties.Resources.Str_ThirdCommitedOperations;
				case MediaPlanner.ObjectModel.CommitedOperations.FourthOperation: return Properties.Resources.Str_FourthCommitedOperations;
				default: return string.Empty;
			}
		}
	}
}
