/*
 * Holds a matrix configuration as a raw value-container node instead of typed fields. Load keeps a
 * reference to the given node, and Save copies it into the target container. Id and UserName are
 * fixed, and setting either throws DigiAssException.
 */
using D3API.Common.ValueContainer;
using Solrovan;
using MatrixTypes;

namespace RouterManualControl
{
	public class MatrixConfiguration : IMatrixConfiguration
	{
		private IValueContainer customNode;
		public MatrixConfiguration()
		{
		}

        #region ICustomItem Id & Name

        public string Id
        {
          get { return string.Empty; }
          set { throw new DigiAssException("Id could not be set to MatrixConfiguration"); }
        }

        public string UserName
        {
          get { return "MatrixConfiguration"; }
          set { throw new DigiAssException("UserName could not be set to MatrixConfiguration"); }
        }

        #endregion 

        #region ICustomSettings Members
		
		public IValueContainer Node
		{
			get
			{ 
				return customNode;
			}
			set
			{ 
				customNode = value;
			}
		}
        
		public void Load(IValueContainer cont)
		{
			customNode = cont; 
		}

		public void Save(IValueContainer cont)
		{
			// Save fails unless Load or the Node setter supplied a node first.
			if (customNode == null)
			{
				throw new DigiAssException("MatrixConfig SettingsNode could not be null");
			}
			
            ValueContainerHelper.CopyContainer(customNode, cont);
        }

        #endregion
    }
}
