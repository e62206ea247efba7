/*
 * Covenantee model with change tracking and validation. The base class receives a
 * CovenanteeValidator. On a real change, each setter raises an errors-changed notice, marks the
 * model Modified and then raises a property-change notice. ModelMapper converts it to and from
 * mp_covenantees.
 */
using D23API.Base;
using FluentValidation;
using MediaIntegration.Utils;
using Newtonsoft.Json;

namespace MediaIntegration.BL.Models
{
    public sealed class Covenantee : BaseNotifyDataErrorInfoModel
    {
        public const string COVENANTEE_NAME_PREFIX = "ExtApiUser_";
        private int _userId;
        private string _name;

        public Covenantee() : base(new CovenanteeValidator())
        {
            // This assignment runs through the setter, so a new instance starts out Modified. The
            // prefix already ends in an underscore and one more is added, so the default name has
            // two underscores before the resource text.
            Name = COVENANTEE_NAME_PREFIX + "_" + Properties.Resources.DefaultApiUserName;
        }

        public int UserId
        {
            get => _userId;
            set
            {
                if (value == _userId)
                    return;
                _userId = value;
                OnErrorsChanged(nameof(UserId));
                SetModelState(ModelStateEnum.Modified, false);
                OnPropertyChanged();
            }
        }

        [JsonProperty(PropertyName = "name")]
        public string Name
        {
            get => _name;
            set
            {
                if (value == _name)
                    return;
                _name = value;
                OnErrorsChanged(nameof(Name));
                SetModelState(ModelStateEnum.Modified, false);
                OnPropertyChanged();
            }
        }
    }

    public class CovenanteeValidator : BaseDataErrorInfoNotifierValidator<Covenantee>
    {
        public CovenanteeValidator()
        {
            // For an int, NotEmpty fails on 0, so a covenantee with no user selected reports this
            // message.
            RuleFor(x => x.UserId).NotEmpty().WithMessage(
                $"{Properties.Resources.NextValueMustBeSelectedDD} '{Properties.Resources.User}'");
        }
    }
}
