namespace ValueXPlayer.Plugins
{
	public class Constants
	{
		public static readonly string FactoryUID = "ValueXPlayerPluginUID";

		/// <summary>
		/// период регистрации подписки
		/// </summary>
        public static readonly uint SubscribeDuration = 30000;

		/// <summary>
		/// Событие узла
		/// </summary>
		public static readonly string NotifyProperty = "NOTIFY";

		/// <summary>
		/// кол-во элементов
		/// </summary>
		public static readonly string ElemsProperty = "ELEMS";

		/// <summary>
		/// текущий элемент
		/// </summary>
		public static readonly string ElemProperty = "ELEM";

		/// <summary>
		/// позиция проигрывания
		/// </summary>
		public static readonly string ProgressProperty = "PROGRESS";

		/// <summary>
		/// текущие параметры проигрывания
		/// </summary>
		public static readonly string ParamsProperty = "PARAMS";
	}
}
