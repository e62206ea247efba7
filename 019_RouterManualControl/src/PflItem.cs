using MatrixTypes;
using Solrovan;
using D3API.Common.ValueContainer;

namespace RouterManualControl
{
    /// <summary>
    /// A prelisten routing: the source pin heard on the destination pin. Its Id is the destination
    /// pin's id, so a new notice for the same destination replaces the old one. Stored as a "pfl"
    /// node with DstPinId and SrcPinId (an empty source switches prelisten off).
    /// </summary>
    public class PflItem : IPflItem, ICustomItemDeleted, IDefaultItemSaveEvent
    {
        private MatrixPin dstPin = new MatrixPin();
        private MatrixPin srcPin = new MatrixPin();
        private bool deleted;

        public string Id
        {
            get { return dstPin.Id; }
            set { dstPin.Id = value; }
        }

        public string UserName
        {
            get { return dstPin.UserName; }
            set { dstPin.UserName = value; }
        }

        public bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        public MatrixPin DstPin
        {
            get { return dstPin; }
            set { dstPin = value; }
        }

        public MatrixPin SrcPin
        {
            get { return srcPin; }
            set { srcPin = value; }
        }

        public void Load(IValueContainer container)
        {
            dstPin = new MatrixPin { Id = VCLoader.Load(container, "DstPinId", "") };
            srcPin = new MatrixPin { Id = VCLoader.Load(container, "SrcPinId", "") };
            deleted = VCLoader.Load(container, "Deleted", false);
        }

        public void Save(IValueContainer container)
        {
            IValueContainer node = container.CreateNode("pfl", "");
            node.SetValue("DstPinId", dstPin == null ? "" : dstPin.Id);
            node.SetValue("SrcPinId", srcPin == null ? "" : srcPin.Id);
        }
    }
}
