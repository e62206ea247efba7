using FluentValidation;

namespace MediaIntegration.Utils
{
    /// <summary>
    /// Rules of a view model or model that reports its errors (BaseDataErrorInfoNotifier,
    /// BaseNotifyDataErrorInfoModel).
    /// </summary>
    public abstract class BaseDataErrorInfoNotifierValidator<T> : AbstractValidator<T>
    {
    }
}
