/*
 * Models a student with a name, a class and a special-education flag, and holds the list of
 * participations that link the student to offerings. All per-weekday views are derived from that
 * one list. Each OfferingsX getter filters participations by the offering's Day and sorts them by
 * OfferingType, each OfferingsXString joins those acronyms, and each setter replaces that day's
 * participations. Because the views are computed, every change to the list is followed by change
 * notifications for them. Every participation in the list needs its Offering set, because each
 * view dereferences it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace VALRELIO.Entities
{
    [Serializable]
    public class Student : BaseEntity
    {
        private string firstName, addInfo, lastName;
        private int schoolClassId;
        private SchoolClass schoolClass;
        private bool needsSpecialEducation;
        /// <summary>
        /// Backing list for Participations; it stays null until the first read, when the getter
        /// creates it.
        /// </summary>
        private List<Participation> participations;
        private List<Participation> oldParticipations;

        [Required]
        [Display(Name = "Vorname")]
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; RaisePropertyChanged("FirstName"); }
        }

        [Display(Name = "Zusatz")]
        public string AddInfo
        {
            // A null addInfo reads as an empty string, so callers never see null here, though the
            // field itself stays null.
            get { return addInfo != null ? addInfo : ""; }
            set { addInfo = value; RaisePropertyChanged("AddInfo"); }
        }

        [Required]
        [Display(Name = "Nachname")]
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; RaisePropertyChanged("LastName"); }
        }

        [Required]
        [Display(Name = "Klasse")]
        public int SchoolClassId
        {
            get { return schoolClassId; }
            set { schoolClassId = value; RaisePropertyChanged("SchoolClassId"); }
        }

        public virtual SchoolClass SchoolClass
        {
            get { return schoolClass; }
            set { schoolClass = value; RaisePropertyChanged("SchoolClass"); }
        }

        [Display(Name = "*")]
        public bool NeedsSpecialEducation
        {
            get { return needsSpecialEducation; }
            set { needsSpecialEducation = value; RaisePropertyChanged("NeedsSpecialEducation"); }
        }

        [NotMapped]
        [Display(Name = "*")]
        public string NeedsSpecialEducationString
        {
            // Derived and not stored: "*" when NeedsSpecialEducation is true, otherwise an empty
            // string.
            get { return NeedsSpecialEducation ? "*" : ""; }
        }



        public virtual List<Participation> Participations
        {
            // Lazy creation guarantees a non-null list, so the day setters and AddParticipation
            // can call Add, RemoveAll and AddRange without a null check.
            get { return participations ?? (participations = new List<Participation>()); }
            set
            {
                // Replacing the whole list changes every derived day view, so all ten of them are
                // announced along with Participations itself.
                participations = value;
                RaisePropertyChanged("Participations");
                RaisePropertyChanged("OfferingsMonday");
                RaisePropertyChanged("OfferingsMondayString");
                RaisePropertyChanged("OfferingsTuesday");
                RaisePropertyChanged("OfferingsTuesdayString");
                RaisePropertyChanged("OfferingsWednesday");
                RaisePropertyChanged("OfferingsWednesdayString");
                RaisePropertyChanged("OfferingsThursday");
                RaisePropertyChanged("OfferingsThursdayString");
                RaisePropertyChanged("OfferingsFriday");
                RaisePropertyChanged("OfferingsFridayString");
            }
        }

        [NotMapped]
        public virtual List<Participation> OldParticipations
        {
            // Unlike Participations, this list is not created lazily and its setter sends no
            // notification, so it can read as null.
            get { return oldParticipations; }
            set {
                oldParticipations = value;
            }
        }

        [NotMapped]
        [Display(Name = "GT")]
        public int SumFullTimeWeek
        {
            get
            {
                // Counts distinct weekdays that have at least one full-day offering, not the
                // number of such offerings. For example, two FullDay offerings on Monday and one
                // on Wednesday give 2. The result ranges from 0 to 5.
                return Participations.Select(p => p.Offering).Where(o => o.FullDay).Select(o => o.Day).Distinct().Count();
            }
        }

        [NotMapped]
        [Display(Name = "Montag")]
        public ObservableCollection<Offering> OfferingsMonday
        {
            // Builds a fresh collection on every read, ordered by the OfferingType values
            // GROUP_UNTIL_13, LUNCH, LEARN_TIME, AG. Adding to or removing from the returned
            // collection does not touch Participations, so edits must be written back through the
            // setter.
            get { return new ObservableCollection<Offering>(
                Participations.Select(p => p.Offering)
                    .Where(o => o.Day == Day.MONDAY).OrderBy(o => o.OfferingType)); }
            set
            {
                // Replaces rather than merges: all Monday participations are removed first, then
                // one new Participation is added per given offering, with OfferingId taken from
                // the offering's Id. An offering given twice yields two participations. Other days
                // stay as they are. A null value throws from Select after the removal has already
                // happened.
                Participations.RemoveAll(p => p.Offering.Day == Day.MONDAY);
                Participations.AddRange(value.Select(o => new Participation() {OfferingId = o.Id, Offering = o}));
                RaisePropertyChanged("OfferingsMonday");
                RaisePropertyChanged("OfferingsMondayString");
            }
        }

        [NotMapped]
        [Display(Name = "Montag")]
        public string OfferingsMondayString
        {
            // Uses the same filter and order as OfferingsMonday but yields acronyms joined with
            // "/". For example, a Betreuung "B1" and a Mittagessen "M" give "B1/M". With no Monday
            // participations the result is an empty string.
            get { return ListToString(Participations.Where(p => p.Offering.Day == Day.MONDAY)
                .OrderBy(p => p.Offering.OfferingType).Select(p => p.Offering.Acronym).ToList()); }
        }

        [NotMapped]
        [Display(Name = "Dienstag")]
        public ObservableCollection<Offering> OfferingsTuesday
        {
            get { return new ObservableCollection<Offering>(
                Participations.Select(p => p.Offering)
                    .Where(o => o.Day == Day.TUESDAY).OrderBy(o => o.OfferingType)); }
            set
            {
                // Tuesday to Friday repeat the Monday pattern with their own Day value, so a
                // change to one must be repeated in the others.
                Participations.RemoveAll(p => p.Offering.Day == Day.TUESDAY);
                Participations.AddRange(value.Select(o => new Participation() { OfferingId = o.Id, Offering = o }));
                RaisePropertyChanged("OfferingsTuesday");
                RaisePropertyChanged("OfferingsTuesdayString");
            }
        }

        [NotMapped]
        [Display(Name = "Dienstag")]
        public string OfferingsTuesdayString
        {
            get { return ListToString(Participations.Where(p => p.Offering.Day == Day.TUESDAY)
                .OrderBy(p => p.Offering.OfferingType).Select(p => p.Offering.Acronym).ToList()); }
        }

        [NotMapped]
        [Display(Name = "Mittwoch")]
        public ObservableCollection<Offering> OfferingsWednesday
        {
            get { return new ObservableCollection<Offering>(
                Participations.Select(p => p.Offering)
                    .Where(o => o.Day == Day.WEDNESDAY).OrderBy(o => o.OfferingType)); }
            set
            {
                Participations.RemoveAll(p => p.Offering.Day == Day.WEDNESDAY);
                Participations.AddRange(value.Select(o => new Participation() { OfferingId = o.Id, Offering = o }));
                RaisePropertyChanged("OfferingsWednesday");
                RaisePropertyChanged("OfferingsWednesdayString");
            }
        }

        [NotMapped]
        [Display(Name = "Mittwoch")]
        public string OfferingsWednesdayString
        {
            get
            {
                return ListToString(Participations.Where(p => p.Offering.Day == Day.WEDNESDAY)
                    .OrderBy(p => p.Offering.OfferingType).Select(p => p.Offering.Acronym).ToList());
            }
        }

        [NotMapped]
        [Display(Name = "Donnerstag")]
        public ObservableCollection<Offering> OfferingsThursday
        {
            get { return new ObservableCollection<Offering>(
                Participations.Select(p => p.Offering)
                    .Where(o => o.Day == Day.THURSDAY).OrderBy(o => o.OfferingType)); }
            set
            {
                Participations.RemoveAll(p => p.Offering.Day == Day.THURSDAY);
                Participations.AddRange(value.Select(o => new Participation() { OfferingId = o.Id, Offering = o }));
                RaisePropertyChanged("OfferingsThursday");
                RaisePropertyChanged("OfferingsThursdayString");
            }
        }

        [NotMapped]
        [Display(Name = "Donnerstag")]
        public string OfferingsThursdayString
        {
            get { return ListToString(Participations.Where(p => p.Offering.Day == Day.THURSDAY)
                .OrderBy(p => p.Offering.OfferingType).Select(p => p.Offering.Acronym).ToList()); }
        }

        [NotMapped]
        [Display(Name = "Freitag")]
        public ObservableCollection<Offering> OfferingsFriday
        {
            get { return new ObservableCollection<Offering>(
                Participations.Select(p => p.Offering)
                    .Where(o => o.Day == Day.FRIDAY).OrderBy(o => o.OfferingType)); }
            set
            {
                Participations.RemoveAll(p => p.Offering.Day == Day.FRIDAY);
                Participations.AddRange(value.Select(o => new Participation() { OfferingId = o.Id, Offering = o }));
                RaisePropertyChanged("OfferingsFriday");
                RaisePropertyChanged("OfferingsFridayString");
            }
        }
        [NotMapped]
        [Display(Name = "Freitag")]
        public string OfferingsFridayString
        {
            get
            {
                return ListToString(Participations.Where(p => p.Offering.Day == Day.FRIDAY)
                    .OrderBy(p => p.Offering.OfferingType).Select(p => p.Offering.Acronym).ToList());
            }
        }

        private string ListToString(List<string> offerings)
        {
            // With one acronym the result is that acronym alone with no separator; an empty list
            // yields "".
            return String.Join("/", offerings);
        }

        public void AddParticipation(Participation p)
        {
            // A null participation is skipped, but the day views are still announced.
            if (p != null)
            {
                Participations.Add(p);
            }
            // List.Add raises no notification, so the ten derived day properties are announced
            // here by name.
            RaisePropertyChanged("OfferingsMonday");
            RaisePropertyChanged("OfferingsMondayString");
            RaisePropertyChanged("OfferingsTuesday");
            RaisePropertyChanged("OfferingsTuesdayString");
            RaisePropertyChanged("OfferingsWednesday");
            RaisePropertyChanged("OfferingsWednesdayString");
            RaisePropertyChanged("OfferingsThursday");
            RaisePropertyChanged("OfferingsThursdayString");
            RaisePropertyChanged("OfferingsFriday");
            RaisePropertyChanged("OfferingsFridayString");
        }
    }
}
