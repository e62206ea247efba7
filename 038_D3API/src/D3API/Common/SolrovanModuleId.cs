using System;

namespace D3API.Common
{
	/// <summary> Вспомогательный класс для работы с адресацией объектов в обмене сообщениями </summary>
    public struct SolrovanModuleId {
        /// <summary> Хост </summary>
		public string Host;
        /// <summary> Имя объекта на хосте </summary>
		public string Module;
        /// <summary> Возвращает имя объекта </summary>
        public string EventAddress {
            get { return GetEventAddress(Host, Module); }
        }
        /// <summary> Проверяет является ли хост локальным </summary>
        public bool IsLocal {
            // A null or empty host means local, and the default struct value also counts as local.
            get { return String.IsNullOrEmpty(Host); }
        }

        /// <summary> Инициализация по хосту и объекту </summary>
        public SolrovanModuleId(string host, string module) {
			Host=host;
			Module=module;
		}

        /// <summary> Инициализация по полному имени - будет разделен на хост и объект </summary>
		public SolrovanModuleId(string full_name) {
			// Full names have the form "/host.module". Without the leading slash, the whole name
			// is taken as a local module. For example, "/srv.player" gives host "srv" and module
			// "player".
			if(!full_name.StartsWith("/")) {
				Host = "";
				Module = full_name;
				return;
			}
			// The split is at the first dot, so the host cannot contain a dot but the module can.
			// "/a.b.c" gives host "a" and module "b.c".
			int idx = full_name.IndexOf('.');
			if(idx < 0) {
				throw new Exception("Wrong commutator id:" + full_name);
			}
			Host = full_name.Substring(1, idx-1);
			Module = full_name.Substring(idx+1);
			if(String.IsNullOrEmpty(Module) || String.IsNullOrEmpty(Host)) {
				throw new Exception("Wrong commutator id:" + full_name);
			}
		}
        /// <summary> Возвращает полное имя объекта по переданному хосту и объекту </summary>
		public static string GetEventAddress(string host, string module){
			// This is the inverse of the full-name constructor. An empty host gives the bare
			// module name.
			if (String.IsNullOrEmpty(host)) {
				return module;
			}
			return "/"+host+"."+module;
		}
        
        /// <summary> Возвращает True, если данный объект инициализирован </summary>
        public bool IsValid {
			// Only Module is checked. The default struct value has a null Module and is invalid.
			get{ return !String.IsNullOrEmpty(Module); }
		}
    }
}
