// The validation base of the view models (011, 005). ReactiveUI had ReactiveValidatedObject and
// ValidatesViaMethodAttribute up to version 4; the served versions have neither, so they are
// written here, under the namespace the view models import them from.
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reactive.Subjects;
using System.Reflection;

namespace ReactiveUI
{
    /// <summary>
    /// A ReactiveObject whose properties are checked by their ValidationAttributes (Required,
    /// ValidatesViaMethod, ...). Every property change is validated and reported on
    /// ValidationObservable; the indexer gives a property's error text for WPF bindings.
    /// </summary>
    public class ReactiveValidatedObject : ReactiveObject, IDataErrorInfo
    {
        private readonly Subject<IObservedChange<object, bool>> _validationObservable = new();

        public ReactiveValidatedObject()
        {
            Changed.Subscribe(e =>
            {
                var property = GetValidatedProperty(e.PropertyName);
                if (property == null)
                    return;
                var isValid = Validate(property) == null;
                _validationObservable.OnNext(new ObservedChange<object, bool>(this, Expression.Property(Expression.Constant(this), property), isValid));
            });
        }

        /// <summary>
        /// One value per property change: the changed property and whether it is valid now.
        /// </summary>
        public IObservable<IObservedChange<object, bool>> ValidationObservable => _validationObservable;

        public string Error => null;

        /// <summary>
        /// The first error of the property, or null when it is valid or has no such property.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var property = GetValidatedProperty(columnName);
                return property == null ? null : Validate(property);
            }
        }

        public bool IsObjectValid()
        {
            return GetType().GetProperties()
                            .Where(p => p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(ValidationAttribute), true))
                            .All(p => Validate(p) == null);
        }

        private PropertyInfo GetValidatedProperty(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            return GetType().GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
        }

        private string Validate(PropertyInfo property)
        {
            var results = new List<ValidationResult>();
            var context = new ValidationContext(this) { MemberName = property.Name };
            return Validator.TryValidateProperty(property.GetValue(this), context, results) ? null : results[0].ErrorMessage;
        }
    }

    /// <summary>
    /// Validates a property through a method of its object taking the value and returning bool;
    /// by default the method is Is{Property}Valid. A null value is invalid unless AllowNull, a
    /// blank string is valid when AllowBlanks, both without calling the method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidatesViaMethodAttribute : ValidationAttribute
    {
        public string Name { get; set; }

        public bool AllowBlanks { get; set; }

        public bool AllowNull { get; set; }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return AllowNull ? ValidationResult.Success : getStandardMessage(validationContext);
            if (AllowBlanks && value is string text && string.IsNullOrWhiteSpace(text))
                return ValidationResult.Success;

            var methodName = Name ?? "Is" + validationContext.MemberName + "Valid";
            var method = validationContext.ObjectType.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                         ?? throw new MissingMethodException(validationContext.ObjectType.Name, methodName);
            return (bool)method.Invoke(validationContext.ObjectInstance, new[] { value }) ? ValidationResult.Success : getStandardMessage(validationContext);
        }

        /// <summary>
        /// The error given when the check fails: ErrorMessage when set, else "{name} is incorrect".
        /// </summary>
        protected virtual ValidationResult getStandardMessage(ValidationContext ctx)
        {
            return new ValidationResult(ErrorMessage ?? ctx.DisplayName + " is incorrect", new[] { ctx.MemberName });
        }
    }
}
