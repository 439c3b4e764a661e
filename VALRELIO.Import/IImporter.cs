using System;
using System.Collections.Generic;
using VALRELIO.Entities;

namespace VALRELIO.Import
{
    /// <summary>
    /// Reads one export file into the classes and pupils to add; null when the file can't be read
    /// or lacks the needed columns. Progress runs from 0 to 100.
    /// </summary>
    public interface IImporter
    {
        ImportResult Import(string fileName, IEnumerable<Student> students, IEnumerable<SchoolClass> schoolClasses, IProgress<double> progress);
    }
}
