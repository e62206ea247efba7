namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Whether discounts combine by adding or by multiplying.
    /// </summary>
    public enum DiscountCombinationType
    {
        Addition, // вычитать
        Multiplication,// умножить
        Summation = Addition // the name 052's report gives it
    }
}
