using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace VALRELIO.Entities
{
    /// <summary>
    /// Common base of all stored entities: the Id that marks an unsaved entity with 0, change
    /// notification for bound views and the DataAnnotations errors that the dialogs show.
    /// </summary>
    [Serializable]
    public abstract class BaseEntity : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        private int id;
        [NonSerialized]
        private Dictionary<string, List<string>> errors = new Dictionary<string, List<string>>();

        public int Id
        {
            get { return id; }
            set { id = value; RaisePropertyChanged("Id"); }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [field: NonSerialized]
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool HasErrors
        {
            get { return Errors.Any(e => e.Value.Count > 0); }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            List<string> messages;
            return Errors.TryGetValue(propertyName ?? "", out messages) ? messages : new List<string>();
        }

        /// <summary>
        /// Checks the DataAnnotations of one property, or of the whole entity when propertyName
        /// is null, and raises ErrorsChanged for each property checked.
        /// </summary>
        public void Validate(string propertyName)
        {
            var properties = GetType().GetProperties().Where(p => p.IsDefined(typeof(ValidationAttribute), true)
                && (propertyName == null || p.Name == propertyName));
            foreach (var property in properties)
            {
                var results = new List<ValidationResult>();
                Validator.TryValidateProperty(property.GetValue(this, null),
                    new ValidationContext(this) { MemberName = property.Name }, results);
                Errors[property.Name] = results.Select(r => r.ErrorMessage).ToList();
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(property.Name));
            }
        }

        private Dictionary<string, List<string>> Errors
        {
            get { return errors ?? (errors = new Dictionary<string, List<string>>()); }
        }
    }
}
