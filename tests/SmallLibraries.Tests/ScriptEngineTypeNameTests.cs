using System;
using System.Collections.Generic;
using ScriptEngineCore;
using Xunit;

namespace SmallLibraries.Tests
{
    public class ScriptEngineTypeNameTests
    {
        [Fact]
        public void GenericAndNestedInputTypesCompile()
        {
            var engine = new ScriptEngine();
            engine.AssemblyNames.Add("System.Core.dll");
            var names = new List<string>();
            engine.GlobalObjects.Add(typeof(List<string>), "names", names);
            engine.GlobalObjects.Add(typeof(Environment.SpecialFolder), "folder", Environment.SpecialFolder.Desktop);

            engine.Compile("names.Add(folder.ToString());");
            engine.Run();

            Assert.Equal(new[] { "Desktop" }, names);
        }
    }
}
