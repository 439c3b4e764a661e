/*
 * Models a school class with a required Name, an optional teacher link, an absence flag and notes.
 * Each setter stores its value and passes the property name to RaisePropertyChanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VALRELIO.Entities
{
    [Serializable]
    public class SchoolClass: BaseEntity
    {
        private string name, additionalInformation;
        /// <summary>
        /// TeacherId is nullable, so a class may have no teacher. Teacher is the navigation
        /// property for the same link, and each setter changes only its own field, so the two are
        /// set separately.
        /// </summary>
        private int? teacherId;
        private Teacher teacher;
        private bool absent;
        [Required]
        [Display(Name = "Klasse")]
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged("Name"); }
        }

        [Display(Name = "Lehrkraft")]
        public int? TeacherId
        {
            get { return teacherId; }
            set { teacherId = value; RaisePropertyChanged("TeacherId"); }
        }

        public virtual Teacher Teacher
        {
            get { return teacher; }
            set { teacher = value; RaisePropertyChanged("Teacher"); }
        }

        [Display(Name = "Abwesend")]
        public bool Absent
        {
            get { return absent; }
            set { absent = value; RaisePropertyChanged("Absent"); }
        }

        [NotMapped]
        [Display(Name = "Abwesend")]
        public string AbsentString
        {
            // Display-only and not stored: "*" when Absent is true, otherwise an empty string.
            get { return Absent ? "*" : ""; }
        }

        [Display(Name = "Zusatzinformationen")]
        public string AdditionalInformation
        {
            get { return additionalInformation; }
            set { additionalInformation = value; RaisePropertyChanged("AdditionalInformation");}
        }
    }
}
