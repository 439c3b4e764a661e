/*
 * Models one offering on a single weekday, with an acronym, a type, an optional teacher, a
 * full-day flag, a room and notes. Each setter stores its value and passes the property's name to
 * RaisePropertyChanged. Student groups its participations by this Day, orders them by OfferingType
 * and counts the days that have FullDay offerings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace VALRELIO.Entities
{
    [Serializable]
    public class Offering : BaseEntity
    {
        private string acronym, additionalInformation, room;
        private Day day;
        private string name;
        private OfferingType offeringType;
        private int? teacherId;
        private bool fullDay;
        private Teacher teacher;

        [Required]
        [Display(Name = "Kürzel")]
        public String Acronym
        {
            // The getter and the setter both trim and map null to an empty string. So " AG1 " is
            // stored and read as "AG1", a null acronym reads as "", and Required validation sees
            // "".
            get { return (acronym ?? "").Trim(); }
            set { acronym = (value ?? "").Trim(); RaisePropertyChanged("Acronym"); }
        }
        
        [Required]
        [Display(Name = "Tag")]
        public Day Day
        {
            get { return day; }
            set { day = value; RaisePropertyChanged("Day"); }
        }

        [Display(Name = "Name")]
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged("Name"); }
        }

        [Required]
        [Display(Name = "Art")]
        public OfferingType OfferingType
        {
            get { return offeringType; }
            set { offeringType = value; RaisePropertyChanged("OfferingType"); }
        }

        [Display(Name = "Lehrkraft")]
        public int? TeacherId
        {
            get { return teacherId; }
            set { teacherId = value; RaisePropertyChanged("TeacherId"); }
        }

        [Display(Name="GT")]
        public bool FullDay
        {
            get { return fullDay; }
            set { fullDay = value; RaisePropertyChanged("FullDay"); }
        }

        public virtual Teacher Teacher
        {
            get { return teacher; }
            set { teacher = value; RaisePropertyChanged("Teacher"); }
        }

        [Display(Name = "Zusatzinformationen")]
        public string AdditionalInformation
        {
            get { return additionalInformation; }
            set { additionalInformation = value; RaisePropertyChanged("AdditionalInformation"); }
        }

        [Display(Name = "Raum")]
        public string Room
        {
            get { return room; }
            set { room = value; RaisePropertyChanged("Room"); }
        }

        public override string ToString()
        {
            // Reads the Description of the current Day member by reflection, so WEDNESDAY with
            // acronym "AG1" gives "AG1 (Mittwoch)". A Day value outside the declared members has
            // no member to find, and indexing [0] then throws.
            var dayName = ((DescriptionAttribute)typeof(Day).GetMember(Day.ToString())[0].GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
            return string.Format("{0} ({1})", Acronym, dayName);
        }
    }
}
