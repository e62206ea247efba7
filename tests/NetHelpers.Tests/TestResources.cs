namespace NetHelpers.Tests
{
    /// <summary>
    /// Names TestResources.resx for ResourceManager(typeof(TestResources)).
    /// </summary>
    public class TestResources
    {
    }
}
