/*
 * CacheBase specialization mapping VirtualFont keys to real fonts: a miss calls the key's
 * MakeRealFont, and fonts handed to DestroyValue are disposed.
 */
namespace storm.controls.planningGrid
{
    public class FontCache : CacheBase<VirtualFont, System.Drawing.Font>
    {
        public FontCache(int capacity)
            : base(capacity)
        {
        }
        protected override System.Drawing.Font GetValue(VirtualFont key)
        {
            return key.MakeRealFont();
        }
        protected override void DestroyValue(System.Drawing.Font value)
        {
            value.Dispose();
        }
    }
}
