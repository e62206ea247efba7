/* DisplayItem.cs */

using System.Drawing;

namespace MediaPlanner
{
	#region Display Item class

	/// <summary>
	///     Базовый класс для приведения любого объекта списка к типу, подходящему для привязки к ListBox или ListView.
	///     Предоставляет некоторые функции для работы с объектами -- представлениями
	/// </summary>
	/// <remarks>
	///     Названия свойств объекта должны совпадать с названиями полей в шаблоне XML.
	///     Класс используется для работы с подстановочными полями.
	/// </remarks>
	internal abstract class DisplayItem
	{
        #region Private fields

        string name;
        Color foreColor;
        Color backColor;
        bool? bold;
        bool? italic;
        bool? underline;
        #endregion

        #region Protected methods

        /// <summary>
        /// Обновление редактируемого объекта (только в классах-наследниках, для которых создается экземпляр класса-редактора).
        /// </summary>
        protected abstract void UpdateEditingObject();
		#endregion

		#region Public abstract members
        public abstract void ResetSettings();

		/// <summary>
		/// Доступно ли свойство "Цвет текста" для данного объекта.
		/// </summary>
		public abstract bool HasForeColor { get; }

		/// <summary>
		/// Доступно ли свойство "Цвет заливки" для данного объекта.
		/// </summary>
		public abstract bool HasBackColor { get; }

		/// <summary>
		/// Доступно ли свойство "Шрифт" для данного объекта.
		/// </summary>
		public abstract bool HasFont { get; }

		/// <summary>
		/// Значение цвета текста по умолчанию
		/// </summary>
		public abstract Color DefaultForeColorBase { get; }

		/// <summary>
		/// Значение цвета фона по умолчанию
		/// </summary>
		public abstract Color DefaultBackColorBase { get; }

		#endregion
		
		#region Public properties

			#region Main properties

			/// <summary>
			///     Получение и установка названия объекта
			/// </summary>
			public string Name
			{
				get { return name; }
				set { name = value; }
			}
			/// <summary>
			/// Цвет текста объекта
			/// </summary>
			public Color ForeColor
			{
				get { return foreColor; }
				// Unlike the font properties, a colour setter calls UpdateEditingObject even when
				// the value is unchanged.
				set
				{
					foreColor = value;
                    UpdateEditingObject();
                }
			}
			/// <summary>
			/// Returns the current ForeColor, whereas DefaultBackColorRepr returns the default
			/// background colour rather than BackColor.
			/// </summary>
			public virtual Color DefaultForeColorRepr
			{
				get { return ForeColor; }
			}
			
			/// <summary>
			/// Цвет фона объекта
			/// </summary>
			public Color BackColor
			{
				get { return backColor; }
				set
				{
					backColor = value;
                    UpdateEditingObject();
                }
			}

			public virtual Color DefaultBackColorRepr
			{
				get { return DefaultBackColorBase; }
			}

			#endregion

			#region Font editing members
			/// <summary>
			///     Свойство, отвечающее за то, является ли данный шрифт жирным. Если =null, то данный блок текста шрифта наследует
			///     шрифт родителя.
			/// </summary>
			public bool? Bold
			{
				get { return bold; }
				set
				{
					// An unchanged value, including null to null, does not trigger
					// UpdateEditingObject; null means the style comes from the parent font.
					if (bold == value)
					{
						return;
					}
					bold = value;
					UpdateEditingObject();
				}
			}
			/// <summary>
            ///     Свойство, отвечающее за то, является ли данный шрифт курсивным. Если =null, то данный блок текста шрифта 
            ///     наследует шрифт родителя.
			/// </summary>
			public bool? Italic
			{
				get { return italic; }
				set
				{
                    if (italic == value)
                    {
                        return;
                    }
                    italic = value;
					UpdateEditingObject();
				}
			}
			/// <summary>
			///     Свойство, отвечающее за то, является ли данный шрифт подчеркнутым. Если =null, то данный блок текста шрифта
			///     наследует шрифт родителя.
			/// </summary>
			public bool? Underline
			{
				get { return underline; }
				set
				{
                    if (underline == value)
                    {
                        return;
                    }
                    underline = value;
					UpdateEditingObject();
				}
			}
			#endregion

		#endregion
	}

	#endregion
}
