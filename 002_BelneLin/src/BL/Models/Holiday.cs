/*
 * Holds one holiday, with its date both as a DateTime and as text, plus four short-named text
 * fields.
 */
using System;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class Holiday : YMModelBase
    {
        public DateTime Date { get; set; }
        public string fDate { get; set; }
        public string Description { get; set; }
        public string SEIT { get; set; }
        public string RS { get; set; }
        public string RSA { get; set; }
        public string EI { get; set; }
    }
}
