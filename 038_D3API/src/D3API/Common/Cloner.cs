using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace D3API.Common{

	/// <summary> Вспомогательный класс с статическими методами сериализации/десериализации объеков </summary>
	public static class Cloner{
		/// <summary> Возвращает клон объекта clone_source сериализацией/десериализацией. Может вернуть null в случае ошибки </summary>
		/// <param name="clone_source">Исходный объект.</param>
		/// <param name="known_types">Список ожидаемых типов(для семейства наследуемых объектов)</param>
		public static Object CloneBySerialize(Object clone_source, IEnumerable<Type> known_types){
			if(clone_source == null) return null;
			using(MemoryStream memory_stream = new MemoryStream()){
                // The serializer is built for the runtime type, so a derived object clones as
                // itself. known_types is needed only for members declared with a base type.
                DataContractSerializer dcs = known_types == null ? new DataContractSerializer(clone_source.GetType()) :  new DataContractSerializer(clone_source.GetType(), known_types);
				dcs.WriteObject(memory_stream, clone_source);
				// Rewind before reading, or ReadObject would start at the end of what was just
				// written.
				memory_stream.Position = 0;
				return dcs.ReadObject(memory_stream);
			}
		}

		/// <summary> Возвращает клон объекта clone_source сериализацией/десериализацией. Может вернуть null в случае ошибки </summary>
		/// <param name="clone_source">Исходный объект.</param>
		/// <param name="known_types">Список ожидаемых типов(для семейства наследуемых объектов)</param>
		public static T CloneBySerialize<T>(T clone_source, IEnumerable<Type> known_types) where T:class{
			if(clone_source == null) return null;
			using(MemoryStream memory_stream = new MemoryStream()){
                // This is built for typeof(T), so a source of a derived type must be listed in
                // known_types or DataContractSerializer throws.
                DataContractSerializer dcs = known_types == null ? new DataContractSerializer(typeof(T)) : new DataContractSerializer(typeof(T), known_types);
				dcs.WriteObject(memory_stream, clone_source);
				memory_stream.Position = 0;
				return (T)dcs.ReadObject(memory_stream);
			}
		}

		/// <summary> Сравнивает на равенство сериализацией данных объекта </summary>
		/// <param name="o1">Объект 1.</param>
		/// <param name="o2">Объект 2.</param>
		/// <param name="known_types">Список ожидаемых типов(для семейства наследуемых объектов)</param>
		public static bool CompareByClone<T>(T o1, T o2, IEnumerable<Type> known_types) where T:class{
			MemoryStream memory_stream1 = new MemoryStream();
			MemoryStream memory_stream2 = new MemoryStream();
            // Both objects go through one serializer so that equal data produces equal bytes.
            DataContractSerializer dcs = known_types == null ? new DataContractSerializer(typeof(T)) : new DataContractSerializer(typeof(T), known_types);
			using(memory_stream1){
				using(memory_stream2){
					dcs.WriteObject(memory_stream1, o1);
					dcs.WriteObject(memory_stream2, o2);
					// Different lengths already mean different data, so the byte comparison is
					// skipped.
					if(memory_stream1.Length != memory_stream2.Length) return false;
                    byte[] buf1 = memory_stream1.GetBuffer();
                    byte[] buf2 = memory_stream2.GetBuffer();
					return buf1.SequenceEqual(buf2);
				}
			}
		}
	}
}
