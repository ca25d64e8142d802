/*
 * Data holder for an institute: id, name, integer type code, person name, Mobile stored as a
 * decimal, creation date and an active flag.
 */
using System;

namespace iClass.Data
{
    public class ClientMaster
    {
        public int InstituteId { get; set; }
        public string InstituteName { get; set; }
        public int InstituteType { get; set; }
        public string PersonName { get; set; }

        public decimal Mobile { get; set; }
        public DateTime CreatedDate { get; set; }

        public bool IsActive { get; set; }
    }
}
