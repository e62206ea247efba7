using System;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Класс для представления типа скидки
    /// </summary>
    public class DiscountType : BusinessEntity
    {
        private DiscountApplyType _applyType;
        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public DiscountType()
        {
            _applyType = ObjectModel.DiscountApplyType.Discount;
        }
        /// <summary>
        /// Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public DiscountType(int id) : base(id)
        {
            _applyType = ObjectModel.DiscountApplyType.Discount;
        }

        /// <summary>
        /// Идентификатор базовой скидки 
        /// </summary>
        public int? BaseDiscountID { set; get; }

        /// <summary>
        /// Базовый тип скидки 
        /// </summary>
        public BaseDiscountType BaseDiscountType
        {
            get {
                // A null base Id counts as a volume discount.
                if (BaseDiscountID == null) return BaseDiscountType.VolumeDiscount;
                BaseDiscounts id = (BaseDiscounts)BaseDiscountID;
                switch (id)
                {
                    case BaseDiscounts.FreePositionDiscount:
                    case BaseDiscounts.FirstPositionMarkup:
                    // Custom spot discount counts as a spot discount here, but IsSpecialDiscount
                    // does not list it.
                    case BaseDiscounts.CustomSpotDiscount:
                    case BaseDiscounts.SecondPositionMarkup:
                    case BaseDiscounts.ThirdPositionMarkup:
                    case BaseDiscounts.LastPositionMarkup:
                    case BaseDiscounts.BonusDiscount:
                        return BaseDiscountType.SpotDiscount;
                    default:
                        return BaseDiscountType.VolumeDiscount;
                }
            }
        }

        /// <summary>
        /// Название типа скидки
        /// </summary>
        public string Name { set; get; }

        /// <summary>
        /// Локализированное название типа скидки
        /// </summary>
        public string LocalizeName
        {
            get {
                if (BaseDiscountID == null) return Name;
                // There is no case for custom spot discount, so it falls back to Name.
                switch (BaseDiscountID.Value)
                {
                    case (int)BaseDiscounts.FreePositionDiscount:   return Properties.Resources.Str_FreePositionDiscount;
                    case (int)BaseDiscounts.FirstPositionMarkup:    return Properties.Resources.Str_FirstPositionMarkup; 
                    case (int)BaseDiscounts.AmountDiscount:         return Properties.Resources.Str_AmountDiscount;
                    case (int)BaseDiscounts.SeasonDiscount:         return Properties.Resources.Str_SeasonDiscount;
                    case (int)BaseDiscounts.SecondPositionMarkup:   return Properties.Resources.Str_SecondPositionMarkup;
                    case (int)BaseDiscounts.ThirdPositionMarkup:    return Properties.Resources.Str_ThirdPositionMarkup;
                    case (int)BaseDiscounts.LastPositionMarkup:     return Properties.Resources.Str_LastPositionMarkup;
                    case (int)BaseDiscounts.BonusDiscount:          return Properties.Resources.Str_BonusDiscount;
                    case (int)BaseDiscounts.CovenanteeDiscount:     return Properties.Resources.Str_CovenanteeDiscount;
                    default:                                        return Name; 
                }
            }
        }

        /// <summary>
        /// Является ли данная скидка спотовой
        /// </summary>
        public bool IsSpecialDiscount()
        {
            // Without a base Id the discount is never a spot discount.
            if (BaseDiscountID == null) return false;
            switch (BaseDiscountID ?? -1)
            {
                case (int)BaseDiscounts.FreePositionDiscount:
                case (int)BaseDiscounts.FirstPositionMarkup:
                case (int)BaseDiscounts.SecondPositionMarkup:
                case (int)BaseDiscounts.ThirdPositionMarkup:
                case (int)BaseDiscounts.LastPositionMarkup:
                case (int)BaseDiscounts.BonusDiscount:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Стратегия применения скидки
        /// </summary>
        public DiscountApplyMethod ApplyMethod { set; get; }
        /// <summary>
        /// Строка с названием скидки
        /// </summary>
        /// <returns>Название скидки</returns>
        public override string ToString()
        {
            return LocalizeName;
        }

        /// <summary>
        /// Может ли задаться стратегия применения скидки
        /// </summary>
        public bool CanSetApplyMethod { get { return true; } }

        /// <summary>
        /// Может ли измениться данная скидка
        /// </summary>
        public bool CanChange
        {
            get
            {
                // Ids 0 through 10 are the predefined base discounts and cannot be changed; new
                // entities with negative Ids can be.
                return Id < 0 || Id > Convert.ToInt32(BaseDiscounts.CovenanteeDiscount);
            }
        }

        /// <summary>
        /// Может ли скидка быть показана в отчете
        /// </summary>
        public bool ShowInReport { get { return true; } }
        /// <summary>
        /// Всегда ли применяется скидка
        /// </summary>
        public bool ApplyAlways { get { return true; } }
        /// <summary>
        /// Применяет ли скидку к стоимости после расчета цены ролика (в случае false скидка будет применяться к стоимости указанного блока до расчета цены ролика. Если ролик имеет более одного показа, то расчет цены будет осуществляться независимо для каждой позиции.)
        /// </summary>
        public bool ApplyAfterCostComputation { get { return true; } }
    
        /// <summary>
        /// Способ скидки, аналогично BaseDiscountType, используем для умолчания, если идентификатор системных BaseDiscounts не задан
        /// </summary>
        public DiscountApplyType ApplyType
        {
            get
            {
                // Looks at the entity Id, not at BaseDiscountID. For Ids 1 through 10 the getter
                // overwrites the stored value, so a value set earlier through the setter is lost
                // for those Ids.
                if (this.Id > 0 && this.Id <= Convert.ToInt32(BaseDiscounts.CovenanteeDiscount))
                {
                    BaseDiscounts id = (BaseDiscounts)this.Id;
                    switch (id)
                    {
                        case BaseDiscounts.FreePositionDiscount:
                        case BaseDiscounts.AmountDiscount:
                        case BaseDiscounts.SeasonDiscount:
                        case BaseDiscounts.BonusDiscount:
                        case BaseDiscounts.CovenanteeDiscount:
                            // Free position, amount, season, bonus and customer discounts reduce the price.
                            _applyType = DiscountApplyType.Discount;
                            break;

                        default:
                            switch (id)
                            {
                                case BaseDiscounts.FirstPositionMarkup:
                                case BaseDiscounts.SecondPositionMarkup:
                                case BaseDiscounts.ThirdPositionMarkup:
                                case BaseDiscounts.LastPositionMarkup:
                                // Every other predefined Id is treated as a margin.
                                default:
                                    _applyType = DiscountApplyType.Margin;
                                    break;
                            }
                            break;
                    }
                }

                return _applyType;
            }
            set { _applyType = value; }
        }
    }
}
