/*
 * Describes one backup by its name, full path, creation date and an int checksum. Each setter
 * stores its value and then calls RaisePropertyChanged with the property's name. The Display
 * attributes supply German labels, and only Name is Required. Nothing in this class fills in or
 * checks these values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace VALRELIO.Entities
{
    [Serializable]
    public class BackupInfo : BaseEntity
    {
        private string name, fullPath;
        private DateTime createDate;
        private int checksum;


        [Required]
        [Display(Name = "Name")]
        public string Name
        {
            get { return name; }
            set { name = value; RaisePropertyChanged("Name"); }
        }

        [Display(Name = "Pfad")]
        public string FullPath
        {
            get { return fullPath; }
            set { fullPath = value; RaisePropertyChanged("FullPath"); }
        }

        [Display(Name = "Datum")]
        public DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; RaisePropertyChanged("CreateDate"); }
        }

        [Display(Name = "Prüfsumme")]
        public int Checksum
        {
            get { return checksum; }
            set { checksum = value; RaisePropertyChanged("Checksum"); }
        }
    }
}
