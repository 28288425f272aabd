/*
 * Holds one certification's type, status, language and expiry, all as text.
 */
using System;

namespace BelneLin.BL.Models
{
    public class Certification
    {
        public string Type { get; set; }
        public string Status { get; set; }
        public string Language { get; set; }
        public string Expires { get; set; }
    }
}
