using System;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Класс для представления сущности
    /// </summary>
    [Serializable]
    public abstract class BusinessEntity
    {
        private int id;

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public BusinessEntity() : this(-1){}

        /// <summary>
        /// Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public BusinessEntity(int id)
        {
            this.id = id;
        }

        /// <summary>
        /// Идентификатор сущности
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Является ли сущность новой
        /// </summary>
        /// <returns><code>true</code> - идентификатор сущности отрицательный, иначе <code>false</code></returns>
        public bool IsNew()
		{
            return id < 0;	
		}

        /// <summary>
        /// Определяет равен ли указанный объект данному
        /// </summary>
        /// <param name="obj">Объект для сравнения</param>
        /// <returns><code>true</code> - объекты эквиваленты, иначе <code>false</code></returns>
		public override bool Equals(object obj)
        {
            if ((object)this == obj) return true;
            if (obj == null) return false;
            // Objects of different runtime types are never equal, even when their Ids match.
            if (GetType() == obj.GetType())
            {
                var Item = (BusinessEntity)obj;
                return this == Item;
            }
            return false;
        }

        /// <summary>
        /// Возвращает хэш-код текущей сущности
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // New entities with the default Id hash by reference, which matches == treating two
            // new entities as equal only when they are the same object.
            if (id == -1) return base.GetHashCode();
            // Combines the runtime type and the Id, so equal Ids of different entity types usually
            // hash differently.
            return GetType().GetHashCode() ^ this.Id;
        }

        /// <summary>
        /// Определяет равны ли указанные сущности
        /// </summary>
        /// <param name="entity1">Сущность для сравнения</param>
        /// <param name="entity2">Сущность для сравнения</param>
        /// <returns><code>true</code> - сущности равны, иначе <code>false</code></returns>
        public static bool operator ==(BusinessEntity entity1, BusinessEntity entity2)
        {
            if (((object)entity1 != null) && ((object)entity2 != null))
            {
                // Two unsaved entities with negative Ids are equal only when they are the same
                // instance. Otherwise equality is by Id alone; the operator itself does not
                // compare types.
                if (entity1.IsNew() && entity2.IsNew())
                    return (object)entity1 == (object)entity2;
                else
                    return entity1.id == entity2.id;
            }

            // Two nulls are equal; null against an entity is not.
            return (((object)entity1 == null) && ((object)entity2 == null));
        }

        /// <summary>
        /// Определяет не равны ли указанные сущности
        /// </summary>
        /// <param name="entity1">Сущность для сравнения</param>
        /// <param name="entity2">Сущность для сравнения</param>
        /// <returns><code>true</code> - сущности не равны, иначе <code>false</code></returns>
        public static bool operator !=(BusinessEntity entity1, BusinessEntity entity2)
        {
            return !(entity1 == entity2);
        }
    }
}
