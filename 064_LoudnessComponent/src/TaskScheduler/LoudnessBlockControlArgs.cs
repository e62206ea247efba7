/*
 * Holds a block-type bit mask for loudness control. Deserializing it re-reads the mask from the
 * shared "LoudnessControl" settings node, and saving writes nothing.
 */
using Solrovan;
using D3API.Common.ValueContainer;
using System;
using System.ComponentModel;

namespace LoudnessComponent.TaskScheduler
{
    [Editor(typeof(LoudnessControlOfThePast), typeof(System.Windows.Forms.UserControl))]
    public class LoudnessBlockControlArgs : ICloneable, IVCSerializable, IVCDeserializable
    {
        int _blockType;

        /// <summary>
        /// True only when every bit of block_type is set in the mask. For example, mask 3 gives
        /// true for 2 and false for 4, and block_type 0 is always true.
        /// </summary>
        public bool IsBlockChecked(int block_type)
        {
            return (_blockType & block_type) == block_type;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        public void SaveTo(IValueContainer dst, ISerializeOptions options)
        {
        }

		public void LoadFrom(IValueContainer src)
        {
            this.LoadParams();
        }

        public void LoadParams()
        {
            var shared = SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings();
            var loudness_shared = shared.FindNode("LoudnessControl");

            _blockType = VCLoader.Load(loudness_shared, "BlockType", 1);
        }
    }
}
