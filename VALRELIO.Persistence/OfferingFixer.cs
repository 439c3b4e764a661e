/*
 * Three plain data holders with settable properties and parameterless constructors: an offering id
 * with an acronym and a day number, and id-name pairs for a teacher and a class.
 */
namespace VALRELIO.Persistence
{
    public class OfferingFixer
    {
        public int OfferingId { get; set; }
        public string Acronym { get; set; }
        public int Day { get; set; }

        public OfferingFixer() { }
    }

    public class TeacherFixer
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public TeacherFixer() { }
    }

    public class ClassFixer
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public ClassFixer() { }
    }
}
