namespace D3API
{
    /// <summary>
    /// One changed parameter of a remote device: its name and new value.
    /// </summary>
    public class ParamChangeNotify
    {
        public string Name;
        public string Value;
    }
}
