using System;
using System.Windows.Forms;
using Solrovan;
using D3API.Tunable;

namespace D3API.Common.Tunable
{
    /// <summary>
    /// Wraps an object so the property grid can show it as a single property named Editable.
    /// </summary>
    internal class EditHelper<T>
    {
        private T RealObject;

        public EditHelper(object obj)
        {
            // Throws InvalidCastException if the object is not a T.
            RealObject = (T)obj;
        }

        [System.ComponentModel.Description("General attribute")]
        [System.ComponentModel.Category("Appearance")]
        public T Editable
        {
            get { return RealObject; }
            set { RealObject = value; }
        }
    }

    /// <summary>
    /// Вспомогательный класс по созданию(ITunable) контейнера настроек объекта(TunableObject.Settings)
    /// </summary>
    public static class TunableHelpers
    {
        /// <summary>
        ///  Метод имеет возможность получения визуального интерфейса для дочерних контейнеров настроек объекта(TunableObject.Settings)
        /// </summary>
        /// <param name="settingsObj">Контейнер настроек объекта, для которого создается редактор</param>
        /// <returns>Визуальный интерфейс для дочерних контейнеров настроек объекта(TunableObject.Settings)</returns>
        public static Control CreateEditorControl(object settingsObj)
        {
            // Returns null if there is no editor or if the editor is not a Control.
            var tunableObj = CreateEditorForDataObject(settingsObj);
            return tunableObj as Control;
        }

        /// <summary>
        /// Метод получит тип для работы с объектом
        /// </summary>
        /// <param name="data_type">Тип данных с их описанием типа редактора</param>
        /// <returns>Тип относящий к типу редактора</returns>
        public static Type GetEditorTypeForData(Type data_type)
        {
            if (data_type == null)
                return null;

            object[] editor_attributes = data_type.GetCustomAttributes(typeof(System.ComponentModel.EditorAttribute), true);
            // A single EditorAttribute names the editor type; no attribute means the default
            // TunableGrid; more than one is logged and gives null.
            if (editor_attributes.Length == 1)
            {
                // Type.GetType resolves the name only if it is assembly-qualified or lives in the
                // calling assembly or mscorlib.
                Type editor_type = Type.GetType(((System.ComponentModel.EditorAttribute)editor_attributes[0]).EditorTypeName);

                var data_interface = editor_type.GetInterface("ITunable");
                // The editor must implement Solrovan.ITunable exactly; an interface with the same
                // name from another namespace is rejected.
                if (data_interface == null || data_interface != typeof(Solrovan.ITunable))
                {
                    return null;
                }

                return editor_type;
            }
            else if (editor_attributes.Length == 0)
            {
                return typeof(TunableGrid);
            }
            else
            {
                FentetorException.AssertAndLog("More than one EditorAttribute!", null);
                return null;
            }
        }

        /// <summary>
        /// Метод получит тип контейнера настроек объекта(TunableObject.Settings)
        /// </summary>
        /// <param name="tunable_type">Тип объекта, представляющий контейнер(TunableObject)</param>
        /// <returns>Тип контейнера настроек объекта(TunableObject.Settings)</returns>
        public static Type GetDataTypeTypeForTunable(Type tunable_type)
        {
            // Only one TuneSettingsAttribute is accepted; zero or several give null.
            object[] data_attributes = tunable_type.GetCustomAttributes(typeof(TuneSettingsAttribute), true);
            if (data_attributes.Length == 1)
            {
                return ((TuneSettingsAttribute)(data_attributes[0])).TuneSettingsType;
            }
            return null;
        }

        /// <summary>
        /// Метод получит тип для работы с объектом
        /// </summary>
        /// <param name="tunable_type">Тип объекта, представляющий контейнер(TunableObject)</param>
        /// <returns>Тип относящий к типу редактора</returns>
        public static Type GetEditorTypeForTunable(Type tunable_type)
        {
            // A null from the first step passes through and makes the result null.
            return GetEditorTypeForData(GetDataTypeTypeForTunable(tunable_type));
        }

        /// <summary>
        /// Метод службит для создания редактора для созданного контейнера настроек объекта(TunableObject.Settings) 
        /// </summary>
        /// <param name="data_type">Тип контейнера настроек объекта(TunableObject.Settings)</param>
        public static Solrovan.ITunable CreateEditorForData(Type data_type)
        {
            var type = GetEditorTypeForData(data_type);

            if (type == null)
                return null;

            // The editor needs a public parameterless constructor.
            return Activator.CreateInstance(type) as Solrovan.ITunable;
        }

        /// <summary>
        /// Метод службит для создания редактора для созданного контейнера настроек объекта(TunableObject.Settings) 
        /// </summary>
        /// <param name="data_obj">Контейнер настроек объекта(TunableObject.Settings)</param>
        public static Solrovan.ITunable CreateEditorForDataObject(object data_obj)
        {
            if (data_obj == null)
                return null;
            // Takes the runtime type of the object, so attributes on a subclass win.
            var type = GetEditorTypeForData(data_obj.GetType());

            if (type == null)
                return null;

            return Activator.CreateInstance(type) as Solrovan.ITunable;
        }
    }
}
