using System.Collections.Generic;

namespace EltaLix
{
    public class BottomTableInfo
    {
        /// <summary>
        /// Скидки
        /// </summary>
        public List<VolumeDiscountInfo> Discounts { get; set; }

        /// <summary>
        /// Итоговая скидка
        /// </summary>
        public double FinalDiscount { get; set; }

        /// <summary>
        /// Стоимость без НДС
        /// </summary>
        public double TotalCostWoVat { get; set; }

        /// <summary>
        /// Ставка VAT в %
        /// </summary>
        public double VatRate { get; set; }
      
        /// <summary>
        /// В том числе НДС
        /// </summary>
        public double VatPrice { get; set; }

        /// <summary>
        /// Стоимость c НДС
        /// </summary>
        public double TotalCostWithVat { get; set; }

        public BottomTableInfo()
        {
            Discounts = new List<VolumeDiscountInfo>();
        }

    }
}
