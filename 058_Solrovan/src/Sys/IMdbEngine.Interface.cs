using System;

namespace Solrovan.Sys
{
	/// <summary>
	/// Интерфейс к MDB Server'у
	/// </summary>
	public interface IMdbEngine
	{
		/// <summary>
		/// MDB сервер включен?
		/// </summary>
		bool TurnedOn { get; }

		/// <summary>
		/// MDB сервер подключен?
		/// </summary>
		bool IsConnected { get; }

		/// <summary>
		/// Воспроизвести элемент по id базы данных.
		/// </summary>
		/// <param name="gui_owner_hwnd">hwnd окна, в контексте которого происходит воспроизведение.</param>
		/// <param name="db_id">id базы данных (Id)</param>
		/// <returns>
		/// true - элемент с указанны id присутсвует в БД и выведен на воспроизведение.
		/// false - элемент с указанным id отсуствует в БД, сообщение об ошибке не выводится.
		/// </returns>
		bool PlayDbItem(int gui_owner_hwnd, int db_id);

		/// <summary>
		/// Редактировать элемент по id базы данных.
		/// </summary>
		/// <param name="gui_owner_hwnd">hwnd окна, в контексте которого происходит редактирование.</param>
		/// <param name="db_id">id базы данных (Id)</param>
		/// <returns>
		/// true - элемент с указанны id присутсвует в БД и выведен на редактирование.
		/// false - элемент с указанным id отсуствует в БД, сообщение об ошибке не выводится.
		/// </returns>
		bool EditDbItem(int gui_owner_hwnd, int db_id);

		/// <summary>
		/// Shows a dialog for choosing library items of the given media type; the chosen ids are
		/// written back through dst_array, so the caller's array reference is replaced.
		/// </summary>
		bool BrowseForDbItems(int gui_owner_hwnd, Solrovan.MediaType type, out int[] dst_array);

		/// <summary>
		/// Shorter overload without flags or preselected categories; selected_type and dst_array
		/// are passed by ref and receive the user's choice.
		/// </summary>
		bool BrowseForDbCategories(int gui_owner_hwnd,
				Solrovan.MediaType default_type, ref Solrovan.MediaType selected_type,
				ref string[] dst_array);

		/// <summary>
		/// Отображает диалоговое окно для выбора категории(ий) и подкатегорий из базы данных.
		/// </summary>
		/// <param name="gui_owner_hwnd">hwnd для модального диалога.</param>
		/// <param name="flags">Комбинации флаго из BrowseDbFlags.</param>
		/// <param name="default_type">Тип медиа-элемента по умолчанию (напр. 
		/// MediaType.MUSIC_EXCLUSIVE</param>
		/// <param name="selected_type">Тип медиа-элемента по умолчанию (напр. Шоу, Реклама и т.п.)</param>
		/// <param name="default_array">Массив с названиями категорий и подкатегорий, которые 
		/// будут выбраны в диалоге по умолчанию.</param>
		/// <param name="dst_array">Результирующий массив с выбранными категориями и подкатегиями.
		/// При этом, если была выбран тип MUSIC_EXCLUSIVE, то в массив добавляется указатель на
		/// CExclusiveFilter который указывает на фильтр по которому он
		/// должен быть создан, и выборочно для 
		/// каждого из параметров фильтра указывает, выбрали ли данные рубрики.</param>
		/// <returns>
		/// true - коректный выбор категорий.
		/// false - выбор не котнрресный, т.е., выбранные категории содержат подкатегории 
		/// с разными типами медиаэлементов или попытка отменить выбор в диалоге.
		/// </returns>
		bool BrowseForDbCategories(int gui_owner_hwnd,
				BrowseDbFlags flags,
				Solrovan.MediaType default_type, ref Solrovan.MediaType selected_type,
				string[] default_array, ref string[] dst_array);

		/// <summary>
		/// Строка соединения с БД.
		/// </summary>
		/// <param name="db_str_type">Вид строки соединения (ADO/ODBC.) .</param>
		string GetDbConnectionString(DB_STR_TYPE db_str_type);

		/// <summary>
		/// Создать новый элемент библиотеки без записи в БД.
		/// </summary>
		Solrovan.IMediaElem CreateNewMediaElem();

		/// <summary>
		/// Открыть диалоговое окно для редактирования информации об эл-нте библиотеки.
		/// </summary>
		/// <param name="gui_owner_hwnd">Указатель на окно, которое породило диалог.</param>
		/// <param name="elem">Елемент для редактирования.</param>
		/// <returns>true - пользователей нажал ок, false - cancel</returns>
		bool EditMediaElemProp(int gui_owner_hwnd, Solrovan.IMediaElem elem);

		/// <summary>
		/// Создать экземепляр медиаэлемента на основе настроек файла. 
		/// </summary>
		/// <param name="file_name">Полное имя файла.</param>
		/// <returns>значение типа: <see cref="Solrovan.IMediaElem"/>.</returns>
		/// <exception cref="Exception">Реализация метода может кидать эксепшены.</exception>
		Solrovan.IMediaElem CreateMediaElemFromFile(string file_name);

		/// <summary>
		/// Загрузить элемент библиотеки из базы по ID
		/// </summary>
		/// <param name="id">ID элемента который требуется загрузить. Если ID равен 0, метод просто возвратит null.</param>
		/// <returns>Загруженный элемент или null.</returns>
		/// <exception cref="HistoryErrorException">В случае, если не удалось выполнить запрос к БД, 
		/// или же у пользователя отсутсвуют права на получение атрибутов элемента.</exception>
		Solrovan.IMediaElem MdbGetById(uint id);

		/// <summary>
		/// Вставить элемент в базу данных MDB. Новый ID элемента вписывается в объект.
		/// </summary>
		/// <param name="source">Элемент для вставки. Данные элемента сохраняются.</param>
		/// <returns>Обновленный элемент. Для тбиблиотечного эелемента id базы данных будет заполнен.</returns>
		/// <exception cref="Exception">Может кидать сообщения об ошибках.</exception>
		Solrovan.IMediaElem MdbInsert(Solrovan.IMediaElem source);

		/// <summary>
		/// Создает новый экземпляр медиа-элемента на основе данных из базы, используя MDB_ID элемента.
		/// Новый класс не привязывается к кешу (см. <see cref="MdbGetById"/>)
		/// </summary>
		/// <param name="db_id">ID элемента библиотеки.</param>
		/// <returns>Найденный элемент или null, если элемента а базе нет.</returns>
		/// <exception cref="Exception">Может кидать исключения</exception>
		Solrovan.IMediaElem FindElemByDbId(uint db_id);

		/// <summary>
		/// Находирт ID элемента библиотеки по его сеансовому номеру
		/// </summary>
		/// <param name="ib_number">Ibnumber</param>
		/// <param name="version">Версия элемента (optional)</param>
		/// <param name="type">Тип элемента</param>
		/// <returns>ID найденного элемента или 0, если элемент не найден.</returns>
		uint FindElemIdByIdNumber(string ib_number, Nullable<uint> version, MediaType type);

		/// <summary>
		/// Выполняет выходящий запрос к БД, используя Request параметры, и полушает список
		/// ID'шников элементов, полученных в резутьтате этого запроса.
		/// </summary>
		/// <exception cref="HistoryErrorException">В случае, если не удалось выполнить запрос к БДсообщения об ошибках через этот exception.</exception>
		System.Collections.Generic.List<uint> GetIdsByRequest(string req);

		/// <summary>
		/// Выполняет выходящий запрос к БД, используя Request параметры, и полушает список
		/// элементов библиотеки, полученных в резутьтате этого запроса.
		/// </summary>
		/// <exception cref="HistoryErrorException">В случае, если не удалось выполнить запрос к БД.</exception>
		System.Collections.Generic.List<Solrovan.IMediaElem> GetMediaElemsByRequest(string req);

		/// <summary>
		/// Получает список атрибутов MDB. Стоит обратить внимание, что Database on Demand аттрибуты
		/// в этих получаемых атрибутах отсутсвуют.
		/// </summary>
		System.Collections.Generic.IList<DbAttributeInfo> GetAttributes();

		/// <summary>
		/// Получить интерфейс к табличной модели для 
		/// </summary>
		Solrovan.IDataTreeTable GetDataTreeTable();

		/// <summary>
		/// Получить информацию об активных базах данных (а именно, информацию о ватчах и менарах с активными БД).
		/// </summary>
		/// <exception cref="HistoryErrorException"></exception>
		System.Collections.Generic.IEnumerable<MdbComponentInfo> GetMdbComponents();

		/// <summary>
		/// Производит автоматическое удаление категорий вида "Зашедулить через n дней".
		/// </summary>
		void DoCategoryAutodelete();
	}
}
