namespace EltaLix
{
    public class VolumeDiscountInfo
    { 
        public string Title { get; set; }

        /// <summary>
        /// Its meaning depends on IsPercentValue.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Является ли Value - процентным значением
        /// </summary>
        public bool IsPercentValue { get; set; }
    }
}
