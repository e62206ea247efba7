/*
 * CacheBase specialization mapping colours to solid brushes: a missing colour gets a new
 * SolidBrush, and brushes handed to DestroyValue are disposed.
 */
namespace storm.controls.planningGrid
{
    public class BrushCache : CacheBase<System.Drawing.Color, System.Drawing.Brush>
    {
        public BrushCache(int capacity)
            : base(capacity)
        {
        }
        protected override System.Drawing.Brush GetValue(System.Drawing.Color key)
        {
            return new System.Drawing.SolidBrush(key);
        }
        protected override void DestroyValue(System.Drawing.Brush value)
        {
            value.Dispose();
        }
    }
}
