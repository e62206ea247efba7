using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    ///<summary>
    ///Класс сравнения элементов типа Phonogram
    ///</summary>
    public class PhonogramItemComparer : IComparer<Phonogram>
    {
        /// <summary>
        /// Only one sort order exists, so both constructors end up sorting by plan number.
        /// </summary>
        public enum SortType
        {
            byPlanNumber
        };

        ///<summary>
        ///Тип сортировки в данный момент
        ///</summary>
        private SortType CurrentSortType;

        ///<summary>
        ///Сравнение по-дефолту
        ///</summary>
        public PhonogramItemComparer()
        {
            CurrentSortType = SortType.byPlanNumber;
        }

        ///<summary>
        ///Сравнение по заданному критерию
        ///</summary>
        public PhonogramItemComparer(SortType sortType)
        {
            CurrentSortType = sortType;
        }

        ///<summary>
        ///Сравнить и определить, какой из элементов лучше
        ///</summary>
        public int Compare(Phonogram object1, Phonogram object2)
        {
            // If either side is null the result is 0, so a null is treated as equal to any spot
            // and has no fixed place in the order.
            if (object1 == null || object2 == null)
                return 0;


            switch (CurrentSortType)
            {
                case SortType.byPlanNumber:
                    {
                        // Sorts by plan number, lowest first. Equal numbers give 0, so
                        // two spots with the same number compare as equal.
                        return object1.PlanNumber > object2.PlanNumber ? 1 : (object1.PlanNumber < object2.PlanNumber ? -1 : 0);
                    }

                // Unreachable with the single enum value, but any other value would make every
                // pair compare as equal.
                default: return 0;
            }
        }
    }
}
