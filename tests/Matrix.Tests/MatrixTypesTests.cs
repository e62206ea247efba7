using Host;
using MatrixTypes;
using Xunit;

namespace Matrix.Tests
{
    /// <summary>
    /// 007: a matrix config as the matrix server sends it (a value container with repeated "pin"
    /// nodes, so it is read from XML), loaded by Matrix.Load.
    /// </summary>
    public class MatrixTypesTests
    {
        private static ValueNode Config()
        {
            var node = new ValueNode("config");
            Assert.True(node.LoadFromXmlStr(
                "<node name='config'>" +
                "<value name='Status' type='System.Int32'>1</value>" +
                "<value name='MatrixType' type='string'>synapse</value>" +
                "<node name='pin'><value name='Id' type='string'>out1</value><value name='Type' type='System.Int32'>1</value>" +
                "  <node name='mix'><value name='AudioCrossId' type='string'>in1</value><value name='CurrentGainLevel' type='System.Double'>-3</value></node></node>" +
                "<node name='pin'><value name='Id' type='string'>out2</value><value name='Type' type='System.Int32'>1</value>" +
                "  <node name='mix'><value name='AudioCrossId' type='string'>gone</value></node></node>" +
                "<node name='pin'><value name='Id' type='string'>in1</value><value name='UserName' type='string'>Studio 1</value>" +
                "  <value name='Type' type='System.Int32'>0</value><value name='DefCapsFlags' type='System.Int32'>128</value></node>" +
                "</node>"));
            return node;
        }

        [Fact]
        public void LoadRelinksEachMixToThePinItNames()
        {
            var matrix = new MatrixTypes.Matrix();
            matrix.Load(Config());

            Assert.True(matrix.Status);
            Assert.Equal(MatrixTypes.MatrixTypes.Synapse, matrix.Type);
            Assert.Equal(3, matrix.Items.Count);

            var out1 = matrix.Items[0];
            var in1 = matrix.Items[2];
            // The mix comes before its input pin in the config, and still points at that pin.
            Assert.Same(in1, out1.MatrixMixItems[0].InputPin);
            Assert.Equal(-3.0, out1.MatrixMixItems[0].CurrentGainLevel);
            Assert.Equal("Studio 1", out1.MatrixMix);
            Assert.Equal(InputType.Input, in1.InputType);
            Assert.Equal(PinDefaultCaps.Marked, in1.DefCapsFlags);

            // A mix naming no pin of the matrix is left unlinked.
            Assert.Null(matrix.Items[1].MatrixMixItems[0].InputPin);
            Assert.False(matrix.Items[1].IsMatrixMixNormal);
        }
    }
}
