using System;
using System.Linq;

namespace D3API.Common{

	/// <summary> Вспомогатльный класс для получения информации об объеках-генериках </summary>
	public static class GenericTypeHelper{
		/// <summary> Возвращает тип элемента виртуальной коллекции. Коллекция может быть либо массивом(тип един для всего массива), либо List`1(тип определен generic параметром) </summary>
		/// <param name="type">Тип</param>
		public static Type GetCollectionItemType(Type type){
			// Only List<T> itself counts. Other generic collections, types derived from List<T>
			// and non-collection types all give null.
			if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
				return type.GetGenericArguments()[0];
			if(type.IsArray)
				return type.GetElementType();
			return null;
		}

		public static Type GetGenericParamType(Type type, int number){
			// number is zero-based. A non-generic type or an index past the last argument gives
			// null.
			if(type.IsGenericType && type.GetGenericArguments().Length > number)
				return type.GetGenericArguments()[number];
			return null;
		}

		public static bool IsTypeNestGenericInterface(this Type testing_type, Type nesting_inteface_generic_type){
			// Expects an open generic definition such as typeof(IList<>). A closed type never
			// matches.
			return testing_type.GetInterfaces().Any(x=> x.IsGenericType && x.GetGenericTypeDefinition() == nesting_inteface_generic_type);
		}
	}
}
