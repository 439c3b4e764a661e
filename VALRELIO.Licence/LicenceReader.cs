/*
 * Decodes a licence key into LicenceInformation and accepts it only if its product equals the
 * application title and its expiry is still ahead. TestLicence calls ReadLicense, turns any
 * decoding error into InvalidLicenceException, then applies IsValid.
 */
using System;
using System.Linq;
using System.Text;
using System.Security;
using VALRELIO.Common;

namespace VALRELIO.Licence
{
    public static class LicenceReader
    {
        /// <summary>
        /// read  licenc key and test it
        /// exception is throw if licence is invalid or expired
        /// </summary>
        /// <returns>returns the licence information from licenceKey </returns>
        public static LicenceInformation TestLicence(string licenceKey)
        {

            LicenceInformation licenceInformation = null;

            // Bad Base64, fewer than four fields or an unparsable date all become the same
            // exception.
            try
            {
                licenceInformation = ReadLicense(licenceKey);
            }
            catch (Exception)
            {
                throw new InvalidLicenceException();
            }

            if (!IsValid(licenceInformation))
            {
                throw new InvalidLicenceException();
            }

            return licenceInformation;
        }

        private static bool IsValid(LicenceInformation licenceInformation)
        {
            if (licenceInformation.Product != Consts.APP_TITLE)
            {
                return false;
            }
            // Local time; a licence expiring exactly now counts as expired.
            return (licenceInformation.ValidUntil > DateTime.Now);
        }

        private static LicenceInformation ReadLicense(string licenseKey)
        {
            // Dashes are dropped and '#' becomes '=' so the key is valid Base64.
            licenseKey = licenseKey.Replace("-", "").Replace("#", "=");
            byte[] licData = Convert.FromBase64String(licenseKey);
            licenseKey = System.Text.Encoding.UTF8.GetString(licData);
            // Fields are product, owner, version and expiry in that order, so a dash inside a
            // field shifts the rest.
            string[] items = licenseKey.Split(new char[] { '-' });
            return new LicenceInformation()
            {
                Product = items[0],
                LicenceOwner = items[1],
                Version = items[2],
                ValidUntil = DateTime.Parse(items[3])
            };
        }

    }
}
