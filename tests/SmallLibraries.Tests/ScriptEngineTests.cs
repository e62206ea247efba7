using System;
using System.Text;
using ScriptEngineCore;
using Xunit;

namespace SmallLibraries.Tests
{
    public class ScriptEngineTests
    {
        [Fact]
        public void CompiledExpressionWritesItsValueIntoInput()
        {
            var engine = new ScriptEngine();
            engine.AssemblyNames.Add("System.Core.dll");
            var output = new StringBuilder();
            engine.GlobalObjects.Add(typeof(int), "a", 7);
            engine.GlobalObjects.Add(typeof(StringBuilder), "sb", output);

            engine.Compile("sb.Append(a * 3);");
            engine.Run();

            Assert.True(engine.IsCompiled);
            Assert.Equal("21", output.ToString());
        }

        [Fact]
        public void ChangingTheTypeOfAnInputAfterCompilingCompilesAgainOnRun()
        {
            var engine = new ScriptEngine();
            engine.AssemblyNames.Add("System.Core.dll");
            var output = new StringBuilder();
            engine.GlobalObjects.Add(typeof(int), "a", 7);
            engine.GlobalObjects.Add(typeof(StringBuilder), "sb", output);
            engine.Compile("sb.Append(a + a);");

            engine.GlobalObjects["a"].Type = typeof(string);
            engine.GlobalObjects["a"].Value = "ab";
            engine.Run();

            Assert.Equal("abab", output.ToString());
        }

        [Fact]
        public void WrongExpressionReportsItsLine()
        {
            var engine = new ScriptEngine();
            engine.AssemblyNames.Add("System.Core.dll");
            engine.GlobalObjects.Add(typeof(int), "a");

            var error = Assert.Throws<Exception>(() => engine.Compile("int b = a;\nb = undefinedName;"));

            Assert.StartsWith("Error (2,", error.Message);
            Assert.False(engine.IsCompiled);
        }
    }
}
