namespace MatrixTypes
{
    public interface ICustomItemState
    {
        ItemState State
        {
            get;
            set;
        }
    }
}
