/*
 * Exception thrown when a licence key cannot be decoded or fails validation.
 */
using System;

namespace VALRELIO.Licence
{
    public class InvalidLicenceException : Exception
    {
        public InvalidLicenceException()
            : base()
        {
        }
    }
}
