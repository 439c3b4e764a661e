/*
 * Holds a teacher's required Name and optional AdditionalInformation. Each setter stores its value
 * and then calls RaisePropertyChanged with the property's name. Offering and SchoolClass refer to
 * a Teacher through their TeacherId.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace VALRELIO.Entities
{
    [Serializable]
    public class Teacher: BaseEntity
    {
        private String name, additionalInformation;

        [Required]
        [Display(Name = "Name")]
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged("Name"); }
        }

        [Display(Name = "Zusatzinformationen")]
        public string AdditionalInformation
        {
            get { return additionalInformation; }
            set { additionalInformation = value; RaisePropertyChanged("AdditionalInformation"); }
        }
    }
}
