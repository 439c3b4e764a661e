/*
 * Serializable holder that carries just one Acronym string.
 */
using System;

namespace VALRELIO.Entities.Helpers
{
    [Serializable]
    public class CopyItem
    {
        public string Acronym { get; set; }
    }
}
