/*
 * Holds the product, owner, version and expiry decoded from a licence key, as plain settable
 * properties with no checks of their own.
 */
using System;

namespace VALRELIO.Licence
{
    public class LicenceInformation
    {
        public LicenceInformation()
        {
        }

        public string LicenceOwner
        {
            get;
            set;
        }

        public string Product
        {
            get;
            set;
        }
        
        public string Version
        {
            get;
            set;
        }

        public DateTime ValidUntil
        {
            get;
            set;
        }
    }
}
