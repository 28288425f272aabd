/*
 * Pairs a record number and edit time with a ServerMatch flag.
 */
using System;

namespace BelneLin.BL.Models
{
    public class SyncObj
    {
        public int RecNum { get; set; }
        public DateTime LastModified { get; set; }
        public bool ServerMatch { get; set; }
    }
}
