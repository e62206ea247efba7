using System;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    public delegate void ApplyCommandToSpot(ReferenceSet<Phonogram>.ReferenceItem spot);

    public delegate void ExtractScheduleFinish();
    
    public delegate void CursorPositionChangedEvent(int row, int column);

	/// <summary>
	/// TryParse-style: returns success and sets value through out.
	/// </summary>
	public delegate bool	ParseValue<T>(string text_value, out T value);

	public delegate bool	ChangeDateTime	(DateTime currentDate);

    /// <summary>
    /// Проверить значения во вкадке скидок
    /// </summary>
    /// <param name="discount_value">Данные о ячейках</param>
    /// <returns>Есть ли ошибка в введеных значениях?</returns>
    public delegate bool CheckDiscountValue(DiscountValue discount_value);

    /// <summary>
    /// Проверяет введенную строку на правильность
    /// </summary>
    /// <param name="sString">Строка</param>
    /// <returns>Успех проверки</returns>
    public delegate bool CheckString(Object parent, String sString);

    public delegate bool ScaleWithNameExists(String scale_name);

    /// <summary>
    /// Progress callback delegates, used when marshalling progress updates to the UI thread.
    /// </summary>
    internal delegate void OnUpdateProgressMaximumCallback(ProgressBar progress, int maximum);

    internal delegate void OnUpdateProgressTextCallback(Progress progress, string text);

    internal delegate void OnUpdateStateCallback(ProgressBar progress, int step);
}
