using System.Collections.Generic;

namespace VALRELIO.Import
{
    /// <summary>
    /// The distinct class names and the pupils of one import; every pupil's class is among the
    /// class names.
    /// </summary>
    public class ImportResult
    {
        public List<ImportedSchoolClass> ImportedSchoolClassNames { get; } = new List<ImportedSchoolClass>();

        public List<ImportedStudent> ImportedStudents { get; } = new List<ImportedStudent>();
    }

    public class ImportedSchoolClass
    {
        public string Name { get; set; }
    }

    public class ImportedStudent
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string AddInfo { get; set; }

        public string SchoolClassName { get; set; }
    }
}
