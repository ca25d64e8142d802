/*
 * Holds the result of a licence check: a status code and message, the order and key strings, the
 * institute, the licence and expiry dates, and the standard and subject pairs it covers.
 */
using System;
using System.Collections.Generic;

namespace iClass.Models
{
    public class DemoKeyLic
    {
        public enum LicCode
        {
            /// <summary>
            /// Because Expired is set to -1, NotFound takes 0 and Found takes 1, so an unset
            /// licCode reads as NotFound.
            /// </summary>
            Expired = -1,
            NotFound,
            Found
        }
        public LicCode licCode;
        public string LicMessage;
        public string OrderId;
        public string SysKey;
        public int InstituteId;
        public string InstituteName;

        public DateTime LicDate;
        public DateTime ExpiryDate;

        public string LicDescription;

        /// <summary>
        /// Each entry holds one standard id, one subject id and a standard code.
        /// </summary>
        public List<StandardRel> SubjectIds;

    }

    public class StandardRel
    {
        /// <summary>
        /// For the settings serializer, which saves the licence list with its entries.
        /// </summary>
        public StandardRel()
        {
        }

        public StandardRel(int _std, int _sub, string _stdcode)
        {
            StandardId = _std;
            SubjectId = _sub;
            StandardCode = _stdcode;

        }
        public int StandardId;
        public int SubjectId;
        public string StandardCode;

    }
}
